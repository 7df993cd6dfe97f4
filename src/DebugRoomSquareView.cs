/*
 * Acts as one cell of a room layout editor grid. A left click with an empty shared mouse cursor
 * copies this cell's enemy into the cursor; a left click with a full cursor paints the cursor's
 * object into the cell. A right click clears the cell. The cell holds at most one child object,
 * destroying the old one before adding a new one, and the parameterless Fill and Defill keep
 * enemyName in step with it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DebugRoomSquareView : BumboElement,IPointerClickHandler{
    public int x,y;
    public Enemy.EnemyType type;
    public EnemyName enemyName;
    public GameObject child;
    public bool interactable;
    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            if (app.view.roomDebugView.mouse.child == null)
                Eyedrop();            
            else
                Fill();
        }
        else if (eventData.button == PointerEventData.InputButton.Right)
        {
            Defill();
        }
    }

    public void Defill()
    {
        if (child != null)
        {
            Object.Destroy(child);
            enemyName = EnemyName.None;
        }
    }

    public void Eyedrop()
    {
        if (child != null)
        {
            app.Notify("debug.eye.drop",this,enemyName,child);
        }
    }

    public void Fill()
    {
        if (interactable)
        {
            if (child != null)
            {
                Object.Destroy(child);
                enemyName = EnemyName.None;
            }
            // Clones the cursor's held object rather than moving it, so the cursor keeps it for
            // painting more cells.
            this.child = Object.Instantiate<GameObject>(app.view.roomDebugView.mouse.child);
            this.child.transform.parent = this.transform;
            this.child.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            this.child.transform.localScale = new Vector3(1f, 1f, 1f);
            enemyName = app.view.roomDebugView.mouse.enemyName;
        }
    }

    /// <summary>
    /// Unlike the parameterless Fill, this overload ignores interactable, and a null object only
    /// destroys the old child.
    /// </summary>
    public void Fill(GameObject _object, EnemyName _name)
    {
        if (child != null)
        {
            Object.Destroy(child);
        }
        if (_object != null)
        {
            child = Object.Instantiate<GameObject>(_object);
            child.transform.parent = this.transform;
            child.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            child.transform.localScale = new Vector3(1f, 1f, 1f);
            enemyName = _name;
        }
    }
}
