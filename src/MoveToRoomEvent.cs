/*
 * Animates leaving the current map room in one direction, then moves the map model's current room
 * one cell that way. Execute pushes the map view back, dims the map light and plays a camera move.
 * North and south get a dolly with a rise, while east and west get a tilt and a sideways swing,
 * and End is called when the sequence completes. NextEvent then updates currentRoom. It hands off
 * to a boss sign event if the new room is a boss room, and otherwise to a move-into-room event
 * carrying the matching arrow direction.
 */
using UnityEngine;
using DG.Tweening;

public class MoveToRoomEvent : BumboEvent {
    /// <summary>
    /// The map direction that both constructors reduce their input to.
    /// </summary>
    MapRoom.Direction direction;

    public MoveToRoomEvent(MapRoom.Direction _direction):base() {
        direction = _direction;
    }

    /// <summary>
    /// An arrow's direction on screen: up leads north, down south, left west, right east.
    /// </summary>
    public MoveToRoomEvent(NavigationArrowView.Direction _direction) : base()
    {
        // Indexed by the arrow enum's integer value, so that enum must be ordered Up, Down, Left,
        // Right to match this table. For example, value 2 gives W.
        MapRoom.Direction[] directions = new MapRoom.Direction[]
        {
            MapRoom.Direction.N,
            MapRoom.Direction.S,
            MapRoom.Direction.W,
            MapRoom.Direction.E
        };
        direction = directions[(int)_direction];
    }

    public override void Execute()
    {
        //eliminate reward bags without setting them as open if the player jumps away quickly.
        for(short i = 0; i < app.view.rewardBags.Count; i++)
        {
            app.view.rewardBags[i].SetActive(false);
        }
        Sequence s = DOTween.Sequence();
        // The map view recedes to z −6.5 over 0.25 s, and the light fade is inserted at time 0
        // alongside it.
        s.Append(app.view.mapView.transform.DOMove(new Vector3(app.view.mapView.transform.position.x, app.view.mapView.transform.position.y, -6.5f), 0.25f).SetEase<Tweener>(Ease.InQuad)).InsertCallback(0f, () =>
        {
            app.view.mapLightView.AlterState(false, 0.25f);
        });
        switch (direction)
        {
            
            case MapRoom.Direction.N:
            // Joined to the map move, so from time 0 the camera dollies 6 units forward and rises
            // 4.5 above the navigation pose over 0.5 s. The room light goes out at 0.25 s.
            s.Join(app.view.mainCameraView.transform.DOMoveZ(app.model.cameraNavigationPosition.position.z + 6f, 0.5f).SetEase<Tweener>(Ease.InQuad)).Join(app.view.mainCameraView.transform.DOMoveY(app.model.cameraNavigationPosition.position.y + 4.5f, 0.5f).SetEase<Tweener>(Ease.InOutQuad)).InsertCallback(0.25f, () =>
                {
                    app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().ChangeLight(EnemyRoomView.RoomLightScheme.None,0.2f,true);
                }).AppendCallback(() =>
            {
                End();
            });
            break;
            case MapRoom.Direction.S:
            // South mirrors north but moves the camera 4 units back along z.
            s.Join(app.view.mainCameraView.transform.DOMoveZ(app.model.cameraNavigationPosition.position.z - 4f, 0.5f).SetEase<Tweener>(Ease.InQuad)).Join(app.view.mainCameraView.transform.DOMoveY(app.model.cameraNavigationPosition.position.y + 4.5f, 0.5f).SetEase<Tweener>(Ease.InOutQuad)).InsertCallback(0.25f, () =>
            {
                app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().ChangeLight(EnemyRoomView.RoomLightScheme.None,0.2f,true);
            }).AppendCallback(() =>
            {
                End();
            });
            break;
            // Any unlisted direction falls through to the west animation.
            case MapRoom.Direction.W:
            default:
            // Appended after the map move: a 0.15 s tilt with a small opposite nudge, then a 0.35
            // s slide 4 units left. The Insert time is read once the earlier appends are in: 0.25
            // + 0.15 + 0.35 = 0.75, so the tilt is undone from 0.45 to 0.75.
            s.Append(app.view.mainCameraView.transform.DORotate(app.model.cameraNavigationPosition.rotation.eulerAngles+new Vector3(0f,0f,-10f),0.15f).SetEase<Tweener>(Ease.OutQuad))
                .Join(app.view.mainCameraView.transform.DOMove(app.model.cameraNavigationPosition.position + new Vector3(0.33f, 0f, 0f), 0.15f).SetEase<Tweener>(Ease.OutQuad))
                .Append(app.view.mainCameraView.transform.DOMove(app.model.cameraNavigationPosition.position+new Vector3(-4f,0f,0f),0.35f).SetEase<Tweener>(Ease.InQuad))
                .Insert(s.Duration(true)-0.3f,app.view.mainCameraView.transform.DORotate(app.model.cameraNavigationPosition.rotation.eulerAngles, 0.3f).SetEase<Tweener>(Ease.InOutQuad))
                .AppendCallback(() =>
                {
                    End();
                });
            break;
            case MapRoom.Direction.E:
            // East mirrors west, with the roll and the sideways offsets negated.
            s.Append(app.view.mainCameraView.transform.DORotate(app.model.cameraNavigationPosition.rotation.eulerAngles + new Vector3(0f, 0f, 10f), 0.15f).SetEase<Tweener>(Ease.OutQuad))
                .Join(app.view.mainCameraView.transform.DOMove(app.model.cameraNavigationPosition.position + new Vector3(-0.33f, 0f, 0f), 0.15f).SetEase<Tweener>(Ease.OutQuad))
                .Append(app.view.mainCameraView.transform.DOMove(app.model.cameraNavigationPosition.position + new Vector3(4f, 0f, 0f), 0.35f).SetEase<Tweener>(Ease.InQuad))
                .Insert(s.Duration(true) - 0.3f, app.view.mainCameraView.transform.DORotate(app.model.cameraNavigationPosition.rotation.eulerAngles, 0.3f).SetEase<Tweener>(Ease.InOutQuad))
                .AppendCallback(() =>
                {
                    End();
                });
            break;
            
        }
    }

    public override BumboEvent NextEvent()
    {
        NavigationArrowView.Direction newDirection = NavigationArrowView.Direction.Left;
        // The target cell must lie inside the rooms array. North is y + 1, south is y − 1, east is
        // x + 1 and west is x − 1.
        switch (direction)
        {
            case MapRoom.Direction.N:
            newDirection = NavigationArrowView.Direction.Up;
            app.model.mapModel.currentRoom = app.model.mapModel.rooms[app.model.mapModel.currentRoom.x, app.model.mapModel.currentRoom.y + 1];
            break;
            case MapRoom.Direction.S:
            newDirection = NavigationArrowView.Direction.Down;
            app.model.mapModel.currentRoom = app.model.mapModel.rooms[app.model.mapModel.currentRoom.x, app.model.mapModel.currentRoom.y - 1];
            break;
            case MapRoom.Direction.W:
            default:
            newDirection = NavigationArrowView.Direction.Left;
            app.model.mapModel.currentRoom = app.model.mapModel.rooms[app.model.mapModel.currentRoom.x-1, app.model.mapModel.currentRoom.y];
            break;
            case MapRoom.Direction.E:
            newDirection = NavigationArrowView.Direction.Right;
            app.model.mapModel.currentRoom = app.model.mapModel.rooms[app.model.mapModel.currentRoom.x + 1, app.model.mapModel.currentRoom.y];
            break;
        }
        // Checks the room just entered, since currentRoom was reassigned above.
        if(app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Boss)
        {
            return new ShowBossSignEvent(newDirection);
        }
        return new MoveIntoRoomEvent(newDirection);
    }

}
