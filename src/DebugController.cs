/*
 * Provides an in-game debug panel for the Unity game: cheats that change spells, mana, stats,
 * coins and enemies, an editor for room enemy layouts saved to per-floor files, and shortcuts that
 * jump to special rooms or floors. OpenMenuDebug and the other Open methods call OpenDebug, which
 * shows one canvas and records the current DebugState. UI views report clicks through
 * OnNotification, which picks the handler from that state. Most actions end in CloseDebug, which
 * hides every debug canvas, restores the camera saved by OpenMenuDebug and gives input focus back
 * to the MouseView. Room edits go through app.model.mapModel.currentRoomEnemyLayout and roomData
 * before SaveRoomData serializes the list.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;
using TMPro;
using System.Runtime.Serialization.Formatters.Binary;
using DG.Tweening;

/// <summary>
/// Reads and writes shared game state through the app model, view and controller reached from
/// BumboElement, and has no game data of its own beyond the panel state and the saved camera
/// position.
/// </summary>
public class DebugController : BumboElement
{
    #region PRIVATE_ENUMS
    
    /// <summary>
    /// Which debug canvas is open; OnNotification uses it to decide what an event path means, so
    /// the same path such as "debug.apply" acts differently per panel.
    /// </summary>
    private enum DebugState
    {
        /// <summary>
        /// No panel open; OnNotification treats this like Menu through its default branch.
        /// </summary>
        None,
        Menu,
        Room,
        Spells,
        Trinkets,
        SelectRoom,
        DeleteRoom,
        /// <summary>
        /// Delete mode of the room list; set by OpenDeleteRoomDebug.
        /// </summary>
        DeleteSelectedRoom,
        ChooseBoss
    }

    #endregion // PRIVATE_ENUMS


    #region PUBLIC_VARIABLES

    public bool debugButtonEnabled = false;

    #endregion // PUBLIC_VARIABLES
    


    #region PRIVATE_VARIABLES

    /// <summary>
    /// Starts as None and is written only by OpenDebug and the explicit assignments in
    /// OnNotification.
    /// </summary>
    private DebugState state = DebugState.None;
    /// <summary>
    /// Camera position captured by OpenMenuDebug before the camera is lifted out of view;
    /// CloseDebug moves the camera back here, so a close without a prior OpenMenuDebug sends it to
    /// the default zero vector.
    /// </summary>
    private Vector3 old_camera_position;

    static private Dictionary<string, int> tl;
    #endregion // PRIVATE_VARIABLES

    #region MAIN_METHODS

    /// <summary>
    /// Runs OpenDebug with None so every debug canvas that exists starts hidden and the state
    /// starts at None, without touching the MouseView focus.
    /// </summary>
    void Start()
    {
        OpenDebug(DebugState.None);
    }

    void Update()
    {
    }

    /// <summary>
    /// Forces a combo of the given block type. CloseDebug runs first so the camera is back in place
    /// before any effect plays. Pee and Heart have their own mega effects instead of a puzzle
    /// combo; every other type goes through the puzzle.
    /// </summary>
    public void MakeCombo(Block.BlockType _block)
    {
        CloseDebug();
        if (_block == Block.BlockType.Pee)
        {
            // Pee path: every spell on the character sheet gets FullCharge, matching the Pee mega
            // view's own FullCharge on the next line.
            for (int i = 0; i < app.model.characterSheet.spells.Count; i++) app.model.characterSheet.spells[i].FullCharge();
            app.view.comboPeeMegaView.FullCharge();
        }
        else if (_block == Block.BlockType.Heart)
        {
            // Heart path: passes 16 and 1f to the HealthController found on the hearts view, then
            // triggers the soul heart view.
            app.view.hearts.GetComponent<HealthController>().modifyHealth(16, 1f);
            app.view.comboHeartMegaView.SoulHeart();
        }
        else
        {
            // Adds a combo of 9 blocks of this type to the puzzle, then fires StartCombosEvent so
            // the event chain resolves it like a normal combo.
            app.view.puzzle.AddCombo(_block, 9);
            app.controller.eventsController.SetEvent(new StartCombosEvent());
        }
    }

    /// <summary>
    /// Fills all six mana colors to 9 each, fully charges every spell, and then refreshes which
    /// spells are active.
    /// </summary>
    public void MaxOutMana()
    {
        CloseDebug();
        app.controller.UpdateMana(new short[] { 9, 9, 9, 9, 9, 9 });
        for (int i = 0; i < app.model.characterSheet.spells.Count; i++) app.model.characterSheet.spells[i].FullCharge();
        app.controller.SetActiveSpells(true, true);
    }

    /// <summary>
    /// Turns one random living, non-champion enemy into a champion. Only enemies with alive set and
    /// championType None are candidates, so an enemy is never made champion twice; with no
    /// candidates nothing happens.
    /// </summary>
    public void MakeAChampion()
    {
        CloseDebug();
        List<Enemy> validList = new List<Enemy>();
        for (int i = 0; i < app.model.enemies.Count; i++)
        {
            if (app.model.enemies[i].alive && app.model.enemies[i].championType == Enemy.ChampionType.None) validList.Add(app.model.enemies[i]);
        }

        if (validList.Count > 0)
        {
            // Integer Random.Range excludes the upper bound, so for 3 candidates this yields 0, 1
            // or 2.
            int luckyEnemy = Random.Range(0, validList.Count);
            // Integer Random.Range(1, 10) yields 1 to 9 inclusive, and that number is cast
            // straight to a ChampionType.
            Enemy.ChampionType type = (Enemy.ChampionType)Random.Range(1, 10);

            validList[luckyEnemy].SetChampion(type);
            // Init runs after SetChampion so the enemy is set up again with its new champion type.
            validList[luckyEnemy].Init();
        }
    }

    /// <summary>
    /// Gives the character one random spell from validSpells, placed in the first slot ahead of the
    /// existing spells. Non-Use spells get a cost from SetSpellCost before they are added.
    /// </summary>
    public void AddRandomSpell()
    {
        // validSpells holds keys into spellModel.spells; the random index picks one of those keys,
        // so only listed spells can be drawn.
        SpellElement candidate = app.model.spellModel.spells[app.model.spellModel.validSpells[Random.Range(0, app.model.spellModel.validSpells.Count)]];
        if (candidate.Category != SpellElement.SpellCategory.Use)
        {
            candidate = app.controller.SetSpellCost(candidate);
        }

        // Builds the new order: candidate first, then the current spells in their present order.
        List<SpellElement> spells = new List<SpellElement>();
        spells.Add(candidate);
        for (int i = 0; i < app.model.characterSheet.spells.Count; i++) spells.Add(app.model.characterSheet.spells[i]);

        // Existing spells are reset and the sheet list emptied before re-adding, so AddSpell
        // rebuilds the list from scratch.
        app.controller.ResetSpells();
        app.model.characterSheet.spells.Clear();

        // At most six spells are kept. Example: with 6 spells already, the list holds 7 and only
        // indices 0 to 5 are re-added, so the old sixth spell is dropped.
        for (int i = 0; i < Mathf.Clamp(spells.Count, 0, 6); i++)
        {
            app.controller.AddSpell(spells[i]);
        }

        CloseDebug();
    }

    /// <summary>
    /// Raises one random stat by calling its add method on the character sheet, then refreshes the
    /// stat display.
    /// </summary>
    public void AddRandomStat()
    {
        // Random.Range(0, 5) yields 0 to 4; 0 has no case of its own and falls to default, so hit
        // points has the same one-in-five chance as each other stat.
        switch (Random.Range(0, 5))
        {
            default:
                app.model.characterSheet.addHitPoints();
                break;
            case 1:
                app.model.characterSheet.addPuzzleDamage();
                break;
            case 2:
                app.model.characterSheet.addItemDamage();
                break;
            case 3:
                app.model.characterSheet.addDex();
                break;
            case 4:
                app.model.characterSheet.addLuck();
                break;
        }
        app.controller.UpdateStats();
        CloseDebug();
    }

    #endregion // MAIN_METHODS


    #region OPEN_CLOSE

    /// <summary>
    /// Entry point for the debug menu. Shows the cursor, saves the camera position and moves the
    /// camera up 100 units, which CloseDebug undoes.
    /// </summary>
    public void OpenMenuDebug()
    {
        Cursor.visible = true;
        old_camera_position = app.view.mainCameraView.transform.position;
        app.view.mainCameraView.transform.position += new Vector3(0, 100f, 0);
        OpenDebug(DebugState.Menu);
    }

    /// <summary>
    /// Shows the room list in load mode; OnNotification's SelectRoom branch then loads the clicked
    /// layout.
    /// </summary>
    private void OpenRoomLoadDebug()
    {
        OpenDebug(DebugState.SelectRoom);
        ListRoomLayouts();
    }

    /// <summary>
    /// Opens the room editor on the current layout. Every grid square is made clickable and emptied
    /// first, so ReceiveRoomLayout fills a clean grid from currentRoomEnemyLayout.
    /// </summary>
    private void OpenRoomDebug()
    {
        OpenDebug(DebugState.Room);

        DebugRoomSquareView[] roomSquares = FindObjectsOfType<DebugRoomSquareView>();
        for (short i = 0; i < roomSquares.Length; i += 1)
        {
            roomSquares[i].interactable = true;
            roomSquares[i].Defill();
        }

        ReceiveRoomLayout();
    }

    /// <summary>
    /// Uses the same list canvas as loading (OpenDebug shows loadRoomDebugView for both states),
    /// but in DeleteSelectedRoom state a click deletes instead of loads.
    /// </summary>
    private void OpenDeleteRoomDebug()
    {
        OpenDebug(DebugState.DeleteSelectedRoom);
        ListRoomLayouts();
    }

    /// <summary>
    /// Opens the spell editor in its idle mode: Done hidden, Exit and Apply shown. SelectSpellType
    /// and CancelAddSpell switch between this and the picking mode.
    /// </summary>
    private void OpenSpellsDebug()
    {
        OpenDebug(DebugState.Spells);
        app.view.addSpellDebugView.doneButton.gameObject.SetActive(false);
        app.view.addSpellDebugView.exitButton.gameObject.SetActive(true);
        app.view.addSpellDebugView.applyButton.gameObject.SetActive(true);

        // Rebuilds the list of all available spells, then fills the slot containers with the
        // character's current spells.
        ShowSpells();
        ShowExistingSpells();
    }

    /// <summary>
    /// Trinket version of OpenSpellsDebug: the same button setup, then the full trinket list and
    /// the current trinkets.
    /// </summary>
    private void OpenTrinketsDebug()
    {
        OpenDebug(DebugState.Trinkets);
        app.view.addTrinketDebugView.doneButton.gameObject.SetActive(false);
        app.view.addTrinketDebugView.exitButton.gameObject.SetActive(true);
        app.view.addTrinketDebugView.applyButton.gameObject.SetActive(true);

        ShowTrinkets();
        ShowExistingTrinkets();
    }

    /// <summary>
    /// Shows only the canvas that belongs to _state and hides the rest; None hides all of them.
    /// Each view is null-checked, so a scene lacking one of the canvases still works here.
    /// </summary>
    private void OpenDebug(DebugState _state)
    {
        // While any panel is open, the MouseView stops grabbing focus; CloseDebug gives it back.
        if (_state != DebugState.None)
        {
            MouseView mouse = FindObjectOfType<MouseView>();
            if (mouse != null) mouse.grabFocus = false;
        }

        if (app.view.addSpellDebugView != null) app.view.addSpellDebugView.gameObject.SetActive(_state == DebugState.Spells ? true : false);
        if (app.view.addTrinketDebugView != null) app.view.addTrinketDebugView.gameObject.SetActive(_state == DebugState.Trinkets ? true : false);
        if (app.view.roomDebugView != null) app.view.roomDebugView.gameObject.SetActive(_state == DebugState.Room ? true : false);
        if (app.view.menuDebugView != null) app.view.menuDebugView.gameObject.SetActive(_state == DebugState.Menu ? true : false);
        // The load and delete room modes share one canvas.
        if (app.view.loadRoomDebugView != null) app.view.loadRoomDebugView.gameObject.SetActive(_state == DebugState.SelectRoom || _state == DebugState.DeleteSelectedRoom ? true : false);
        if (app.view.chooseBossDebugCanvasView != null) app.view.chooseBossDebugCanvasView.gameObject.SetActive(_state == DebugState.ChooseBoss ? true : false);

        state = _state;
    }

    #endregion // OPEN_CLOSE

    #region MAIN_CONTROLS

    /// <summary>
    /// Deletes the layout the current room uses from roomData, saves the file, and closes the
    /// panel.
    /// </summary>
    private void DeleteCurrentRoom()
    {
        DeleteRoom(app.model.mapModel.currentRoom.enemyLayout);
        CloseDebug();
    }

    /// <summary>
    /// Writes the edited layout back over the roomData entry at the current room's enemyLayout
    /// index, then saves. SaveNewRoom appends instead.
    /// </summary>
    private void SaveRoom()
    {
        app.model.mapModel.roomData[app.model.mapModel.currentRoom.enemyLayout] = app.model.mapModel.currentRoomEnemyLayout;
        SaveRoomData();
        CloseDebug();
    }

    /// <summary>
    /// Appends the edited layout as a new entry at the end of roomData, so its index is the old
    /// Count.
    /// </summary>
    private void SaveNewRoom()
    {
        app.model.mapModel.roomData.Add(app.model.mapModel.currentRoomEnemyLayout);
        SaveRoomData();

        CloseDebug();
    }

    /// <summary>
    /// Serializes the whole roomData list, wrapped in LayoutSaveData, with BinaryFormatter to
    /// layouts_floor_&lt;currentFloor&gt;.dat under Application.dataPath. FileMode.Create replaces
    /// any existing file, so each save writes the full list for the current floor.
    /// </summary>
    private void SaveRoomData()
    {
        BinaryFormatter bf = new BinaryFormatter();
        using (Stream stream = File.Open(Application.dataPath + "/layouts_floor_" + app.model.characterSheet.currentFloor + ".dat", FileMode.Create))
        {
            bf.Serialize(stream, new LayoutSaveData(app.model.mapModel.roomData));
        }
    }

    /// <summary>
    /// Enemies are removed before enemyLayout changes, then CreateEnemies builds the room from the
    /// new index.
    /// </summary>
    private void LoadRoom(int _layout)
    {
        app.controller.RemoveEnemies();

        app.model.mapModel.currentRoom.enemyLayout = _layout;
        app.controller.CreateEnemies();
    }

    /// <summary>
    /// RemoveAt shifts every later layout down one index, which changes the numbers shown by
    /// ListRoomLayouts and any enemyLayout index that pointed past it.
    /// </summary>
    private void DeleteRoom(int _layout)
    {
        app.model.mapModel.roomData.RemoveAt(_layout);
        SaveRoomData();
    }

    #endregion // MAIN_CONTROLS


    #region SUB_CONTROLS

    /// <summary>
    /// Rebuilds the room list: destroys old entries, then makes one entry per roomData layout with
    /// its index, difficulty, floor and a tally of enemies.
    /// </summary>
    private void ListRoomLayouts()
    {
        // Destroys and removes entries from the front until the list is empty, so both the
        // GameObjects and the list are cleared.
        while (app.view.loadRoomDebugView.roomDetails.Count > 0)
        {
            Destroy(app.view.loadRoomDebugView.roomDetails[0].gameObject);
            app.view.loadRoomDebugView.roomDetails.RemoveAt(0);
        }

        // One counter per EnemyName value, indexed by the enum's integer value; the list has 49
        // slots, so an enemy value must be below 49 to be counted.
        List<int> contentPoll = new List<int>();
        for (short i = 0; i < 49; i += 1) contentPoll.Add(0);

        for (short i = 0; i < app.model.mapModel.roomData.Count; i += 1)
        {

            DebugRoomDetailsView room = Instantiate(app.view.loadRoomDebugView.roomDetailsTemplate);
            string difficultyText = "Easy";
            // Difficulty 1 shows Normal, 2 shows Hard, and any other value keeps the default Easy.
            switch (app.model.mapModel.roomData[i].difficulty)
            {
                case 1:
                    difficultyText = "Normal";
                    break;
                case 2:
                    difficultyText = "Hard";
                    break;
            }
            room.roomLabel.text = "Room " + i + " (" + difficultyText + "),\nLVL " + app.model.characterSheet.currentFloor;
            room.roomIndex = i;
            // Counters are reset for each room so the tally covers only this layout.
            for (short j = 0; j < contentPoll.Count; j += 1) contentPoll[j] = 0;
            // Walks the 3 by 3 ground grid and the 3 by 3 air grid together, counting every
            // non-None cell.
            for (short j = 0; j < 3; j += 1)
            {
                for (short k = 0; k < 3; k += 1)
                {

                    if (app.model.mapModel.roomData[i].groundEnemies[j][k] != EnemyName.None)
                    {
                        print(app.model.mapModel.roomData[i].groundEnemies[j][k]);
                        contentPoll[(int)app.model.mapModel.roomData[i].groundEnemies[j][k]] += 1;
                    }
                    if (app.model.mapModel.roomData[i].airEnemies[j][k] != EnemyName.None) contentPoll[(int)app.model.mapModel.roomData[i].airEnemies[j][k]] += 1;
                }
            }
            room.roomContents.text = string.Empty;
            // Joins the counts in enum order with ", ". Example: two ground cells of one enemy and
            // one air cell of another give "2 <first>, 1 <second>", with the lower enum value
            // first.
            for (short j = 0; j < contentPoll.Count; j += 1)
            {
                if (contentPoll[j] > 0)
                {
                    if (room.roomContents.text != string.Empty) room.roomContents.text += ", ";
                    room.roomContents.text += contentPoll[j] + " " + (EnemyName)j;
                }
            }
            // Setting transform.parent keeps world position, so the entry is parented under the
            // list container before it is activated and recorded.
            room.transform.parent = app.view.loadRoomDebugView.roomList;
            room.gameObject.SetActive(true);
            app.view.loadRoomDebugView.roomDetails.Add(room);
        }
    }

    /// <summary>
    /// Rebuilds the trinket palette in alphabetical order. Old views are destroyed, names of
    /// trinkets present in the model are collected and sorted, and one view is made per name.
    /// </summary>
    private void ShowTrinkets()
    {
        for (short i = 0; i < app.view.addTrinketDebugView.trinketViews.Count; i += 1)
        {
            Destroy(app.view.addTrinketDebugView.trinketViews[i].gameObject);
        }
        app.view.addTrinketDebugView.trinketViews.Clear();

        List<string> names = new List<string>();
        // Checks TrinketName values 0 to 107 and keeps the names of those present in
        // trinketModel.trinkets.
        for (short i = 0; i < 108; i += 1)
        {
            if (app.model.trinketModel.trinkets.ContainsKey((TrinketName)i))
            {
                names.Add(((TrinketName)i).ToString());
            }
        }
        print("there are " + names.Count + " trinkets.");

        // Sorting the string names makes the palette alphabetical rather than in enum order.
        names.Sort();

        for (short i = 0; i < names.Count; i += 1)
        {
            // Each sorted name is mapped back through trinketNames to its enum value; a name
            // missing from either dictionary is only logged and gets no view.
            if (app.model.trinketModel.trinketNames.ContainsKey(names[i]))
            {
                TrinketName name = app.model.trinketModel.trinketNames[names[i]];
                if (app.model.trinketModel.trinkets.ContainsKey(name))
                {
                    TrinketElement t = app.model.trinketModel.trinkets[name];
                    DebugTrinketView trinketView = Instantiate(app.view.addTrinketDebugView.trinketViewTemplate);
                    app.view.addTrinketDebugView.trinketViews.Add(trinketView);
                    trinketView.text.text = t.trinketName.ToString();
                    trinketView.trinketName = t.trinketName;
                    // Reparenting with transform.parent keeps world scale, so localScale is reset
                    // to one afterwards to match the container.
                    trinketView.transform.parent = app.view.addTrinketDebugView.trinketsParent;
                    trinketView.transform.localScale = Vector3.one;
                    trinketView.gameObject.SetActive(true);
                }
                else
                {
                    print(string.Empty + names[i] + " does not exist in 'trinkets'!");
                }
            }
            else
            {
                print(string.Empty + names[i] + " does not exist in 'trinket names'!");
            }
        }
    }

    /// <summary>
    /// Copies the character's trinkets into the slot containers by index; the containers must be at
    /// least as many as the character's trinkets, and slots beyond that count keep whatever they
    /// held.
    /// </summary>
    private void ShowExistingTrinkets()
    {
        for (short i = 0; i < app.model.characterSheet.trinkets.Count; i += 1)
        {
            app.view.addTrinketDebugView.trinketContainers[i].trinketName = app.model.characterSheet.trinkets[i].trinketName;
            app.view.addTrinketDebugView.trinketContainers[i].trinketNameLabel.text = app.view.addTrinketDebugView.trinketContainers[i].trinketName.ToString();
        }
    }

    /// <summary>
    /// Rebuilds the spell palette in alphabetical order. A view is made for every spell present,
    /// then views are parented one by one in sorted-name order, so their sibling order under
    /// spellsParent follows the sorted names.
    /// </summary>
    private void ShowSpells()
    {
        for (short i = 0; i < app.view.addSpellDebugView.spellViews.Count; i += 1)
        {
            Destroy(app.view.addSpellDebugView.spellViews[i].gameObject);
        }
        app.view.addSpellDebugView.spellViews.Clear();

        List<DebugSpellView> tmp_list = new List<DebugSpellView>();
        List<string> tmp_names = new List<string>();
        // Checks SpellName values 0 to 130 and makes a view for each one found in
        // spellModel.spells.
        for (short i = 0; i < 131; i += 1)
        {
            if (app.model.spellModel.spells.ContainsKey((SpellName)i))
            {
                SpellElement s = app.model.spellModel.spells[(SpellName)i];
                DebugSpellView spellView = Instantiate(app.view.addSpellDebugView.spellViewTemplate);
                tmp_names.Add(s.spellName.ToString());
                tmp_list.Add(spellView);
                spellView.text.text = s.spellName.ToString();
                spellView.spellName = s.spellName;
                spellView.transform.localScale = Vector3.one;
                spellView.gameObject.SetActive(true);
            }
        }
        print("there are " + tmp_names.Count + " spells.");

        tmp_names.Sort();
        // For each sorted name, the first unplaced view whose label matches is added and parented,
        // then the inner search stops. Example: names Beta, Alpha sort to Alpha, Beta, so Alpha's
        // view is parented first.
        for (int i = 0; i < tmp_names.Count; i++)
        for (int j = 0; j < tmp_list.Count; j++)
            {
                if (tmp_list[j].text.text == tmp_names[i])
                {
                    app.view.addSpellDebugView.spellViews.Add(tmp_list[j]);
                    tmp_list[j].transform.parent = app.view.addSpellDebugView.spellsParent;
                    break;
                }

            }
    }

    /// <summary>
    /// Fills slot containers by index with the character's current spells, copying name, label text
    /// and cost. ApplySpells later reads that cost back to choose how each spell is re-added.
    /// </summary>
    private void ShowExistingSpells()
    {
        for (short i = 0; i < app.model.characterSheet.spells.Count; i += 1)
        {
            app.view.addSpellDebugView.spellContainers[i].spellName = app.model.characterSheet.spells[i].spellName;
            app.view.addSpellDebugView.spellContainers[i].spellNameLabel.text = app.view.addSpellDebugView.spellContainers[i].spellName.ToString();
            app.view.addSpellDebugView.spellContainers[i].spellCost = app.model.characterSheet.spells[i].Cost;
        }
    }

    /// <summary>
    /// Closes every debug canvas and restores normal play. The cursor is hidden, the camera goes
    /// back to old_camera_position, and the MouseView regains focus; a MouseView must exist in the
    /// scene for that last step.
    /// </summary>
    private void CloseDebug()
    {
        Cursor.visible = false;
        app.view.mainCameraView.transform.position = old_camera_position;
        // The side GUI comes back only when a GamblingController is present and the current room
        // is an enemy encounter.
        if (FindObjectOfType<GamblingController>() != null && app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.EnemyEncounter)
        {
            app.view.sideGUI.SetActive(true);
        }
        app.view.roomDebugView.gameObject.SetActive(false);
        app.view.menuDebugView.gameObject.SetActive(false);
        app.view.addSpellDebugView.gameObject.SetActive(false);
        app.view.loadRoomDebugView.gameObject.SetActive(false);
        app.view.addTrinketDebugView.gameObject.SetActive(false);
        app.view.chooseBossDebugCanvasView.gameObject.SetActive(false);

        FindObjectOfType<MouseView>().grabFocus = true;
    }
    #endregion // SUB_CONTROLS


    #region ROOM_TOOLS

    /// <summary>
    /// Leaves enemy placing mode in the room editor: drops the icon held on the mouse, restores
    /// Apply and Exit, and sets both layer labels and every grid square back to opaque black and
    /// clickable, undoing the dimming done by SelectEnemyType.
    /// </summary>
    private void DoneRoomEdit()
    {
        if (app.view.roomDebugView.mouse.child != null) Destroy(app.view.roomDebugView.mouse.child);
        app.view.roomDebugView.applyButton.gameObject.SetActive(true);
        app.view.roomDebugView.doneButton.gameObject.SetActive(false);
        app.view.roomDebugView.exitButton.gameObject.SetActive(true);

        app.view.roomDebugView.airLabel.GetComponent<TextMeshProUGUI>().color = new Color(0f, 0f, 0f, 1f);
        app.view.roomDebugView.groundLabel.GetComponent<TextMeshProUGUI>().color = new Color(0f, 0f, 0f, 1f);

        DebugRoomSquareView[] roomSquares = FindObjectsOfType<DebugRoomSquareView>();

        for (short i = 0; i < roomSquares.Length; i += 1)
        {
            roomSquares[i].GetComponent<Image>().color = new Color(0, 0, 0, 1f);
            roomSquares[i].interactable = true;
        }
    }

    /// Read the difficulty and placement of enemies of the current room layout. 
    private void ReceiveRoomLayout()
    {
        // The palette icons are found by scene search and keyed by GameObject name, so each
        // DebugEnemyView's object name must equal the EnemyName string used in layouts; two views
        // with the same name make Dictionary.Add throw.
        EnemyLayout el = app.model.mapModel.currentRoomEnemyLayout;
        DebugEnemyView[] enemies = FindObjectsOfType<DebugEnemyView>();
        Dictionary<string, GameObject> enemyIcons = new Dictionary<string, GameObject>();
        print("I have found " + enemies.Length + " enemy views.");
        for (short i = 0; i < enemies.Length; i += 1)
        {
            print(enemies[i].name);
            enemyIcons.Add(enemies[i].name, enemies[i].icon);
        }

        // Builds two 3 by 3 grids of squares, one for ground and one for flying, indexed [x][y]
        // from each square's own coordinates. Squares of any other type are not placed.
        DebugRoomSquareView[] rooms = FindObjectsOfType<DebugRoomSquareView>();
        List<List<DebugRoomSquareView>> gr = new List<List<DebugRoomSquareView>>();
        List<List<DebugRoomSquareView>> ar = new List<List<DebugRoomSquareView>>();

        for (short i = 0; i < 3; i += 1)
        {
            List<DebugRoomSquareView> n_gr = new List<DebugRoomSquareView>();
            List<DebugRoomSquareView> n_ar = new List<DebugRoomSquareView>();
            for (short j = 0; j < 3; j += 1)
            {
                n_gr.Add(null);
                n_ar.Add(null);
            }
            gr.Add(n_gr);
            ar.Add(n_ar);
        }

        for (short i = 0; i < rooms.Length; i += 1)
        {
            if (rooms[i].type == Enemy.EnemyType.Ground) gr[rooms[i].x][rooms[i].y] = rooms[i];
            else if (rooms[i].type == Enemy.EnemyType.Flying) ar[rooms[i].x][rooms[i].y] = rooms[i];
        }

        // Layouts are stored row first as [y][x], so cell [i][j] goes to square gr[j][i]. Example:
        // groundEnemies[0][2] fills the square with x 2 and y 0. ApplyRoomLayout writes with the
        // same [y][x] order.
        for (short i = 0; i < 3; i += 1)
        {
            for (short j = 0; j < 3; j += 1)
            {
                if (el.groundEnemies[i][j] != EnemyName.None)
                {
                    EnemyName name = el.groundEnemies[i][j];

                    print(name);
                    // Each filled square gets its own copy of the palette icon; a layout enemy
                    // with no matching palette view makes the dictionary lookup throw.
                    gr[j][i].Fill(Instantiate(enemyIcons[name.ToString()]), name);
                }
                if (el.airEnemies[i][j] != EnemyName.None)
                {
                    EnemyName name = el.airEnemies[i][j];

                    ar[j][i].Fill(Instantiate(enemyIcons[name.ToString()]), name);
                }
            }
        }
        // Sets the difficulty dropdown from the layout so the editor shows the stored value.
        FindObjectOfType<DebugDifficultyView>().GetComponent<Dropdown>().value = el.difficulty;
    }

    /// Parses the string variables to EnemyName values.
    public EnemyName GetEnemyName(string _name)
    {
        // Rebuilds the name table on every call from EnemyName values 0 to 18 and looks up _name;
        // a string outside those names throws KeyNotFoundException.
        Dictionary<string, EnemyName> names = new Dictionary<string, EnemyName>();
        for (short i = 0; i < 19; i += 1)
        {
            names.Add(((EnemyName)i).ToString(), (EnemyName)i);
        }
        return names[_name];
    }

    /// Take all the values from the room grid and save them how the game uses EnemyLayout structures to represent room contents.
    private void ApplyRoomLayout()
    {
        // Starts both grids as 3 rows of 3 None cells, so squares without an enemy stay empty in
        // the saved layout.
        List<List<EnemyName>> ground_enemy_names = new List<List<EnemyName>>();
        List<List<EnemyName>> air_enemy_names = new List<List<EnemyName>>();

        for (short i = 0; i < 3; i += 1)
        {
            ground_enemy_names.Add(new List<EnemyName>()
            {
                EnemyName.None, EnemyName.None, EnemyName.None
            });

            air_enemy_names.Add(new List<EnemyName>()
            {
                EnemyName.None, EnemyName.None, EnemyName.None
            });
        }

        DebugRoomSquareView[] rooms = FindObjectsOfType<DebugRoomSquareView>();
        for (short i = 0; i < rooms.Length; i += 1)
        {
            if (rooms[i].enemyName != EnemyName.None)
            {
                // Whether an enemy goes to the ground or air grid depends on its enemyType in the
                // enemy model, not on the square it sits in; cells are written [y][x] to match
                // ReceiveRoomLayout.
                if (app.model.enemyModel.enemies[rooms[i].enemyName].enemyType == Enemy.EnemyType.Ground)
                {
                    ground_enemy_names[rooms[i].y][rooms[i].x] = rooms[i].enemyName;
                }
                else
                {
                    air_enemy_names[rooms[i].y][rooms[i].x] = rooms[i].enemyName;
                }
            }
        }

        // Returns every current enemy to the "Enemies" pool and empties the model list before the
        // new layout replaces the old one.
        while (app.model.enemies.Count > 0)
        {
            PoolManager.Pools["Enemies"].Despawn(app.model.enemies[0].transform);
            app.model.enemies.RemoveAt(0);
        }
        // A fresh EnemyLayout is built instead of editing the existing one; difficulty comes from
        // the dropdown, so a value changed there is applied even if the change event did not fire.
        app.model.mapModel.currentRoomEnemyLayout = new EnemyLayout();
        app.model.mapModel.currentRoomEnemyLayout.groundEnemies = ground_enemy_names;
        app.model.mapModel.currentRoomEnemyLayout.airEnemies = air_enemy_names;
        app.model.mapModel.currentRoomEnemyLayout.difficulty = FindObjectOfType<DebugDifficultyView>().GetComponent<Dropdown>().value;

        // Spawns enemies from the new layout, passing true, and then closes the editor.
        app.controller.CreateEnemies(true);

        CloseDebug();
    }

    /// <summary>
    /// Replaces the character's spells with whatever the slot containers hold. Slots set to None
    /// are skipped, and each spell is looked up by name through spellNames before its cost is set.
    /// </summary>
    private void ApplySpells()
    {
        app.controller.ResetSpells();
        app.model.characterSheet.spells.Clear();

        for (short i = 0; i < app.view.addSpellDebugView.spellContainers.Length; i += 1)
        {
            if (app.view.addSpellDebugView.spellContainers[i].spellName != SpellName.None)
            {
                // Adds the six mana cost entries. A total of 0 (all zero) re-adds the spell
                // through the one-argument SetSpellCost, logged as "charged"; any other total
                // passes the slot's cost array, logged as "mana". Example: costs 1,0,2,0,0,0 sum
                // to 3 and take the mana path.
                if (app.view.addSpellDebugView.spellContainers[i].spellCost[0] 
                + app.view.addSpellDebugView.spellContainers[i].spellCost[1]
                + app.view.addSpellDebugView.spellContainers[i].spellCost[2]
                + app.view.addSpellDebugView.spellContainers[i].spellCost[3]
                + app.view.addSpellDebugView.spellContainers[i].spellCost[4]
                + app.view.addSpellDebugView.spellContainers[i].spellCost[5] == 0)
                {
                    print("added " + app.view.addSpellDebugView.spellContainers[i].spellName.ToString() + ", charged");
                    app.controller.AddSpell(app.controller.SetSpellCost(app.model.spellModel.spells[app.model.spellModel.spellNames[app.view.addSpellDebugView.spellContainers[i].spellName.ToString()]]));
                }
                else
                {
                    print("added " + app.view.addSpellDebugView.spellContainers[i].spellName.ToString() + ", mana");
                    app.controller.AddSpell(app.controller.SetSpellCost(app.model.spellModel.spells[app.model.spellModel.spellNames[app.view.addSpellDebugView.spellContainers[i].spellName.ToString()]], app.view.addSpellDebugView.spellContainers[i].spellCost));
                }
            }
                
        }
    }

    /// <summary>
    /// Rebuilds the character's trinket list from the slot containers in slot order, skipping None,
    /// then refreshes trinket state through UpdateTrinkets.
    /// </summary>
    private void ApplyTrinkets()
    {
        app.model.characterSheet.trinkets.Clear();

        for (short i = 0; i < app.view.addTrinketDebugView.trinketContainers.Length; i += 1)
        {
            if (app.view.addTrinketDebugView.trinketContainers[i].trinketName != TrinketName.None)
            {
                app.model.characterSheet.trinkets.Add(app.model.trinketModel.trinkets[app.view.addTrinketDebugView.trinketContainers[i].trinketName]);
            }
        }
        app.controller.UpdateTrinkets();
    }
    #endregion // ROOM_TOOLS

    #region BUTTON_HANDLERS

    /// <summary>
    /// Handles an eye-drop pick: makes the mouse carry an enemy type and its icon, and allows only
    /// the matching grid. A ground enemy dims the air grid and label to alpha 0.25 and locks it;
    /// any other type does the same to the ground grid. Buttons switch to Done only until
    /// DoneRoomEdit.
    /// </summary>
    private void SelectEnemyType(EnemyName _enemy_name, GameObject _icon)
    {
        app.view.roomDebugView.doneButton.gameObject.SetActive(true);
        app.view.roomDebugView.applyButton.gameObject.SetActive(false);
        app.view.roomDebugView.exitButton.gameObject.SetActive(false);
        Color ground_color = new Color(0, 0, 0, 1f);
        Color air_color = new Color(0, 0, 0, 1f);
        bool ground_interactable = true;
        bool air_interactable = true;
        if (app.model.enemyModel.enemies[_enemy_name].enemyType == Enemy.EnemyType.Ground)
        {
            air_color = new Color(0, 0, 0, 0.25f);
            air_interactable = false;
        }
        else
        {
            ground_color = new Color(0, 0, 0, 0.25f);
            ground_interactable = false;
        }
        app.view.roomDebugView.airLabel.GetComponent<TextMeshProUGUI>().color = air_color;
        app.view.roomDebugView.groundLabel.GetComponent<TextMeshProUGUI>().color = ground_color;

        DebugRoomSquareView[] roomSquares = FindObjectsOfType<DebugRoomSquareView>();

        for (short i = 0; i < roomSquares.Length; i += 1)
        {
            if (roomSquares[i].type == Enemy.EnemyType.Flying)
            {
                roomSquares[i].GetComponent<Image>().color = air_color;
                roomSquares[i].interactable = air_interactable;
            }
            else
            {
                roomSquares[i].GetComponent<Image>().color = ground_color;
                roomSquares[i].interactable = ground_interactable;
            }
        }


        // Any icon already held is destroyed first, so the mouse carries one icon at a time.
        if (app.view.roomDebugView.mouse.child != null) Destroy(app.view.roomDebugView.mouse.child);

        GameObject icon = Instantiate(_icon);
        icon.transform.parent = app.view.roomDebugView.mouse.transform;
        app.view.roomDebugView.mouse.child = icon;
        app.view.roomDebugView.mouse.enemyName = _enemy_name;
        // The copy sits at local z 1 under the mouse at unit scale, so it follows the cursor.
        icon.transform.localPosition = new Vector3(0, 0, 1);
        icon.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Same as the eye-drop overload, but takes the enemy type and icon from a palette
    /// DebugEnemyView.
    /// </summary>
    private void SelectEnemyType(DebugEnemyView _enemy)
    {
        app.view.roomDebugView.doneButton.gameObject.SetActive(true);
        app.view.roomDebugView.applyButton.gameObject.SetActive(false);
        app.view.roomDebugView.exitButton.gameObject.SetActive(false);
        Color ground_color = new Color(0, 0, 0, 1f);
        Color air_color = new Color(0, 0, 0, 1f);
        bool ground_interactable = true;
        bool air_interactable = true;
        print(_enemy.enemyName.ToString());
        if (app.model.enemyModel.enemies[_enemy.enemyName].enemyType == Enemy.EnemyType.Ground)
        {
            air_color = new Color(0, 0, 0, 0.25f);
            air_interactable = false;
        }
        else
        {
            ground_color = new Color(0, 0, 0, 0.25f);
            ground_interactable = false;
        }
        app.view.roomDebugView.airLabel.GetComponent<TextMeshProUGUI>().color = air_color;
        app.view.roomDebugView.groundLabel.GetComponent<TextMeshProUGUI>().color = ground_color;

        DebugRoomSquareView[] roomSquares = FindObjectsOfType<DebugRoomSquareView>();

        for (short i = 0; i < roomSquares.Length; i += 1)
        {
            if (roomSquares[i].type == Enemy.EnemyType.Flying)
            {
                roomSquares[i].GetComponent<Image>().color = air_color;
                roomSquares[i].interactable = air_interactable;
            }
            else
            {
                roomSquares[i].GetComponent<Image>().color = ground_color;
                roomSquares[i].interactable = ground_interactable;
            }
        }


        if (app.view.roomDebugView.mouse.child != null) Destroy(app.view.roomDebugView.mouse.child);

        GameObject icon = Instantiate(_enemy.icon);
        icon.transform.parent = app.view.roomDebugView.mouse.transform;
        app.view.roomDebugView.mouse.child = icon;
        app.view.roomDebugView.mouse.enemyName = _enemy.enemyName;
        icon.transform.localPosition = new Vector3(0, 0, 1);
        icon.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Stores the dropdown value straight into the working layout; it is written to disk only by
    /// SaveRoom or SaveNewRoom.
    /// </summary>
    public void UpdateRoomDifficulty(int _difficulty)
    {
        app.model.mapModel.currentRoomEnemyLayout.difficulty = _difficulty;
    }

    /// <summary>
    /// Puts a trinket type on the trinket mouse and switches the panel to picking mode, where only
    /// Done is shown; CancelAddTrinket switches back.
    /// </summary>
    public void SelectTrinketType(DebugTrinketView _trinket)
    {
        if (app.view.roomDebugView.mouse.child != null) Destroy(app.view.roomDebugView.mouse.child);
        app.view.addTrinketDebugView.mouse.trinketName = _trinket.trinketName;

        app.view.addTrinketDebugView.doneButton.gameObject.SetActive(true);
        app.view.addTrinketDebugView.exitButton.gameObject.SetActive(false);
        app.view.addTrinketDebugView.applyButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Puts a copy of the spell's icon on the spell mouse along with its name, replacing any held
    /// icon, and shows only Done until CancelAddSpell.
    /// </summary>
    public void SelectSpellType(DebugSpellView _spell)
    {
        if (app.view.addSpellDebugView.mouse.child != null) Destroy(app.view.addSpellDebugView.mouse.child);

        GameObject icon = Instantiate(_spell.icon);
        icon.transform.parent = app.view.addSpellDebugView.mouse.transform;
        app.view.addSpellDebugView.mouse.child = icon;
        app.view.addSpellDebugView.mouse.spellName = _spell.spellName;
        icon.transform.localPosition = new Vector3(0, 0, 1);
        icon.transform.localScale = new Vector3(1, 1, 1);

        app.view.addSpellDebugView.doneButton.gameObject.SetActive(true);
        app.view.addSpellDebugView.exitButton.gameObject.SetActive(false);
        app.view.addSpellDebugView.applyButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Drops the held trinket icon and returns to idle mode with Exit and Apply shown. The child is
    /// cleared after Destroy so later null checks see an empty mouse.
    /// </summary>
    public void CancelAddTrinket()
    {
        Destroy(app.view.addTrinketDebugView.mouse.child);
        app.view.addTrinketDebugView.mouse.child = null;
        app.view.addTrinketDebugView.doneButton.gameObject.SetActive(false);
        app.view.addTrinketDebugView.exitButton.gameObject.SetActive(true);
        app.view.addTrinketDebugView.applyButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Spell version of CancelAddTrinket; the "debug.done" event in the spell panel maps here.
    /// </summary>
    public void CancelAddSpell()
    {
        Destroy(app.view.addSpellDebugView.mouse.child);
        app.view.addSpellDebugView.mouse.child = null;
        app.view.addSpellDebugView.doneButton.gameObject.SetActive(false);
        app.view.addSpellDebugView.exitButton.gameObject.SetActive(true);
        app.view.addSpellDebugView.applyButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Opens the boss picker and rebuilds its buttons, one for each BossName value from 0 to 9.
    /// Picking one triggers "debug.select.boss" in OnNotification.
    /// </summary>
    public void ShowBossView()
    {
        OpenDebug(DebugState.ChooseBoss);
        for (int i = 0; i < app.view.chooseBossDebugCanvasView.bossNameViews.Count; i++)
            Destroy(app.view.chooseBossDebugCanvasView.bossNameViews[i].gameObject);

        app.view.chooseBossDebugCanvasView.bossNameViews.Clear();

        for (int i = 0; i < 10; i++)
        {
            DebugBossNameView bossNameView = Instantiate(app.view.chooseBossDebugCanvasView.bossNameTemplate.gameObject).GetComponent<DebugBossNameView>();
            // SetParent with worldPositionStays false keeps the template's local layout under the
            // new parent.
            bossNameView.transform.SetParent(app.view.chooseBossDebugCanvasView.bossNameParent, false);
            bossNameView.gameObject.SetActive(true);
            bossNameView.text.text = ((BossName)i).ToString();
            bossNameView.bossName = (BossName)i;
            app.view.chooseBossDebugCanvasView.bossNameViews.Add(bossNameView);
        }
    }

    /// <summary>
    /// Scans the map row by row and stops at the first Boss room. The room one step west of it
    /// becomes current, then a MoveToRoomEvent heading east moves the player into the boss room
    /// through the normal room move.
    /// </summary>
    public void GoToBoss()
    {
        Vector2Int bossPosition = new Vector2Int(0, 0);
        for (short y = 0; y < app.model.mapModel.mapSize.y; y += 1)
        {
            bool cont = false;
            for (short x = 0; x < app.model.mapModel.mapSize.x; x += 1)
            {
                if (app.model.mapModel.rooms[x, y].roomType == MapRoom.RoomType.Boss)
                {
                    cont = true;
                    bossPosition = new Vector2Int(x, y);
                    break;
                }
            }
            if (cont) break;
        }


        app.controller.mapController.SetCurrentRoom(app.model.mapModel.rooms[bossPosition.x - 1, bossPosition.y]);

        app.controller.eventsController.SetEvent(new MoveToRoomEvent(MapRoom.Direction.E));

    }

    /// <summary>
    /// Makes a Treasure room found by scanning the map the current room, then runs the same puzzle
    /// and camera setup as a normal room entry before firing RoomStartEvent.
    /// </summary>
    public void GoToTreasure()
    {
        Vector2Int bossPosition = new Vector2Int(0, 0);
        for (short y = 0; y < app.model.mapModel.mapSize.y; y += 1)
        {
            bool cont = false;
            for (short x = 0; x < app.model.mapModel.mapSize.x; x += 1)
            {
                if (app.model.mapModel.rooms[x, y].roomType == MapRoom.RoomType.Treasure)
                {
                    bossPosition = new Vector2Int(x, y);
                    break;
                }
            }
            if (cont) break;
        }

        app.controller.mapController.SetCurrentRoom(app.model.mapModel.rooms[bossPosition.x, bossPosition.y]);
        
        // Uncleared enemy or boss rooms start the puzzle and, outside iOS, switch the camera to
        // the offset perspective; any other room turns the puzzle off if it is active and hides
        // the GUI.
        if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.EnemyEncounter || app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Boss)
        {
            if (!app.model.mapModel.currentRoom.cleared)
            {
                app.view.puzzle.gameObject.SetActive(true);
                app.view.puzzle.SendMessage("initializePuzzle");
                if (!app.model.iOS) app.view.mainCamera.transitionToPerspective(CameraView.PerspectiveType.Offset, 1f);
            }
            else
            {
                if (app.view.puzzle.gameObject.activeSelf) app.view.puzzle.SendMessage("PuzzleInactive");
                app.controller.HideGUI();
            }
        }
        else
        {
            if (app.view.puzzle.gameObject.activeSelf) app.view.puzzle.SendMessage("PuzzleInactive");
            app.controller.HideGUI();
        }
        app.controller.eventsController.SetEvent(new RoomStartEvent(true));
    }

    /// <summary>
    /// Shop version of GoToTreasure; the puzzle setup is the same but HideGUI is not called.
    /// </summary>
    public void GoToShop()
    {
        Vector2Int bossPosition = new Vector2Int(0, 0);
        for (short y = 0; y < app.model.mapModel.mapSize.y; y += 1)
        {
            bool cont = false;
            for (short x = 0; x < app.model.mapModel.mapSize.x; x += 1)
            {
                if (app.model.mapModel.rooms[x, y].roomType == MapRoom.RoomType.Shop)
                {
                    bossPosition = new Vector2Int(x, y);
                    break;
                }
            }
            if (cont) break;
        }

        app.controller.mapController.SetCurrentRoom(app.model.mapModel.rooms[bossPosition.x, bossPosition.y]);

        if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.EnemyEncounter || app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Boss)
        {
            if (!app.model.mapModel.currentRoom.cleared)
            {
                app.view.puzzle.gameObject.SetActive(true);
                app.view.puzzle.SendMessage("initializePuzzle");
                if (!app.model.iOS) app.view.mainCamera.transitionToPerspective(CameraView.PerspectiveType.Offset, 1f);
            }
            else
            {
                if (app.view.puzzle.gameObject.activeSelf) app.view.puzzle.SendMessage("PuzzleInactive");
            }
        }
        else
        {
            if (app.view.puzzle.gameObject.activeSelf) app.view.puzzle.SendMessage("PuzzleInactive");
        }
        app.controller.eventsController.SetEvent(new RoomStartEvent(true));
    }

    /// <summary>
    /// Jumps to a BoneGame room: only turns off an active puzzle before firing RoomStartEvent, with
    /// no encounter check.
    /// </summary>
    public void GoToBoneGame()
    {
        Vector2Int bossPosition = new Vector2Int(0, 0);
        for (short y = 0; y < app.model.mapModel.mapSize.y; y += 1)
        {
            bool cont = false;
            for (short x = 0; x < app.model.mapModel.mapSize.x; x += 1)
            {
                if (app.model.mapModel.rooms[x, y].roomType == MapRoom.RoomType.BoneGame)
                {
                    bossPosition = new Vector2Int(x, y);
                    break;
                }
            }
            if (cont) break;
        }


        app.controller.mapController.SetCurrentRoom(app.model.mapModel.rooms[bossPosition.x, bossPosition.y]);

        if (app.view.puzzle.gameObject.activeSelf) app.view.puzzle.SendMessage("PuzzleInactive");

        app.controller.eventsController.SetEvent(new RoomStartEvent(true));
    }

    /// <summary>
    /// Clears the room screen before a debug jump: hides the side GUI, an active puzzle and all
    /// four direction arrows, and sets the map view to z -4.25. ResetRoom later moves it on to z
    /// -6.5.
    /// </summary>
    public void HideNavigation()
    {

        app.view.sideGUI.SetActive(false);

        if (app.view.puzzle.gameObject.activeSelf) app.view.puzzle.SendMessage("PuzzleInactive");

        app.view.navigation.arrowNorth.SetActive(false);
        app.view.navigation.arrowSouth.SetActive(false);
        app.view.navigation.arrowEast.SetActive(false);
        app.view.navigation.arrowWest.SetActive(false);

        app.view.mapView.transform.position = new Vector3(0, 0f, 0 - 4.25f);
    }

    /// <summary>
    /// Kills every current enemy by hurting each one for its full health with SuperAttack, then
    /// fires NextComboEvent so the game checks the result.
    /// </summary>
    public void ClearRoom()
    {
        List<Enemy> enemies = new List<Enemy>();

        // Iterates over a copy, so changes Hurt makes to app.model.enemies do not disturb the
        // loop; null entries are skipped.
        enemies.AddRange(app.model.enemies);

        for (short i = 0; i < enemies.Count; i += 1)
        {
            if (enemies[i] != null) enemies[i].GetComponent<Enemy>().Hurt(enemies[i].getHealth(), Enemy.AttackImmunity.SuperAttack);
        }

        app.controller.eventsController.SetEvent(new NextComboEvent());
    }

    /// <summary>
    /// Replays the visual part of entering the current room: the map view moves to z -6.5 over 0.25
    /// s with the map light turned off from the start, then puzzle and camera are set from room
    /// type and cleared state.
    /// </summary>
    public void ResetRoom()
    {
        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(app.view.mapView.transform.DOMove(new Vector3(app.view.mapView.transform.position.x, app.view.mapView.transform.position.y, -6.5f), 0.25f).SetEase(Ease.InQuad)).InsertCallback(0, () =>
        {
            app.view.mapLightView.AlterState(false, 0.25f);
        });


        if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.EnemyEncounter || app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Boss)
        {
            if (!app.model.mapModel.currentRoom.cleared)
            {
                app.view.puzzle.gameObject.SetActive(true);
                app.view.puzzle.SendMessage("initializePuzzle");
                if (!app.model.iOS) app.view.mainCamera.transitionToPerspective(CameraView.PerspectiveType.Offset, 1f);
                // Only the uncleared encounter path fires RoomStartEvent here; the jump handlers
                // in OnNotification already fire it in their GoTo methods.
                app.controller.eventsController.SetEvent(new RoomStartEvent(true));
            }
            else
            {
                if (app.view.puzzle.gameObject.activeSelf) app.view.puzzle.SendMessage("PuzzleInactive");
                if (!app.model.iOS) app.view.mainCamera.fullPerspective();
            }
        }
        else
        {
            if (app.view.puzzle.gameObject.activeSelf) app.view.puzzle.SendMessage("PuzzleInactive");
            if (!app.model.iOS) app.view.mainCamera.fullPerspective();
        }

        // Uncleared treasure, shop and bone game rooms each get their own camera framing: after
        // 0.5 s the camera moves and rotates together over 1 s with InOutQuad easing.
        if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Treasure && !app.model.mapModel.currentRoom.cleared)
        {
            Sequence mySequence2 = DOTween.Sequence();
            mySequence2
                .AppendInterval(0.5f)
                .Append(app.view.mainCameraView.transform.DOMove(new Vector3(0, 1f, -4.29f), 1f).SetEase(Ease.InOutQuad))
                .Join(app.view.mainCameraView.transform.DORotate(new Vector3(8.2f, 1.33f, 0f), 1f).SetEase(Ease.InOutQuad));
        }
        else if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Shop && !app.model.mapModel.currentRoom.cleared)
        {
            Sequence mySequence2 = DOTween.Sequence();
            mySequence2
                .AppendInterval(0.5f)
                .Append(app.view.mainCameraView.transform.DOMove(new Vector3(0.12f, 1f, -4.5f), 1f).SetEase(Ease.InOutQuad))
                .Join(app.view.mainCameraView.transform.DORotate(new Vector3(-4.53f, 0f, 0f), 1f).SetEase(Ease.InOutQuad));
        }
        else if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.BoneGame && !app.model.mapModel.currentRoom.cleared)
        {
            Sequence mySequence2 = DOTween.Sequence();
            mySequence2
                .AppendInterval(0.5f)
                .Append(app.view.mainCameraView.transform.DOMove(new Vector3(0, 1.6f, -5.6f), 1f).SetEase(Ease.InOutQuad))
                .Join(app.view.mainCameraView.transform.DORotate(new Vector3(24.68f, 0, 0), 1f).SetEase(Ease.InOutQuad));
        }
    }

    /// <summary>
    /// Jumps to another floor: makes sure a loading controller exists (loading the "Loading" prefab
    /// from Resources if needed), finishes the floor, sets the new floor number, and loads the game
    /// scene.
    /// </summary>
    public void ChangeFloor(int _floor)
    {
        if (app.controller.loadingController == null) app.controller.loadingController = Instantiate(Resources.Load("Loading")as GameObject).GetComponent<LoadingController>();
        app.controller.FinishFloor();
        app.model.characterSheet.currentFloor = _floor;
        app.controller.loadingController.gameObject.SetActive(true);
        app.controller.loadingController.loadScene("bumbo_proto3");
        // Unity's Destroy takes effect at the end of the frame, so CloseDebug can still use app on
        // the next line.
        Destroy(app.gameObject);
        CloseDebug();
    }

    /// <summary>
    /// Passes 999 to ModifyCoins and closes the panel.
    /// </summary>
    public void MaxCoins()
    {
        app.controller.ModifyCoins(999);
        CloseDebug();
    }
    #endregion

    #region EVENTS_HANDLER

    /// <summary>
    /// Routes debug UI events by the open panel. _target is the view that sent the event and is
    /// cast to the type each path expects; _data is read only by the eye-drop path. Paths not
    /// listed under the current state are ignored.
    /// </summary>
    public override void OnNotification(string _event_path, System.Object _target, params object[] _data)
    {
        switch (state)
        {
            // debug room
            case DebugState.Room:
                switch (_event_path)
                {
                    case "debug.change.room.difficulty":
                        UpdateRoomDifficulty(((DebugDifficultyView)_target).GetComponent<Dropdown>().value);
                        break;
                    case "debug.done":
                        DoneRoomEdit();
                        break;
                    case "debug.exit":
                        CloseDebug();
                        break;
                    case "debug.select.enemy":
                        SelectEnemyType((DebugEnemyView)_target);
                        break;
                    case "debug.eye.drop":
                        // The eye-drop event carries the enemy type in _data[0] and its icon
                        // GameObject in _data[1].
                        SelectEnemyType((EnemyName)_data[0], (GameObject)_data[1]);
                        break;
                    case "debug.apply":
                        ApplyRoomLayout();
                        break;
                }
                break;

            // debug menu
            default:
                // Menu and None both land here, so menu commands work even when state was left at
                // None.
                switch (_event_path)
                {
                    case "debug.max.coins":
                        MaxCoins();
                        break;
                    case "debug.change.floor":
                        ChangeFloor(((DebugChangeFloor)_target).floor);
                        break;
                    case "debug.edit.spell":
                        OpenSpellsDebug();
                        // Open methods already set state through OpenDebug; these assignments
                        // repeat the same value.
                        state = DebugState.Spells;
                        break;
                    case "debug.edit.trinkets":
                        OpenTrinketsDebug();
                        state = DebugState.Trinkets;
                        break;
                    case "debug.edit.room":
                        OpenRoomDebug();
                        state = DebugState.Room;
                        break;
                    case "debug.load.room":
                        OpenRoomLoadDebug();
                        state = DebugState.SelectRoom;
                        break;
                    case "debug.exit":
                        CloseDebug();
                        break;
                    case "debug.save.room":
                        SaveRoom();
                        break;
                    case "debug.new.room":
                        SaveNewRoom();
                        break;
                    case "debug.delete.current.room":
                        DeleteCurrentRoom();
                        break;
                    case "debug.delete.room":
                        // Switches to the list canvas in delete mode; clicks then go to the
                        // DeleteSelectedRoom branch.
                        OpenDeleteRoomDebug();
                        break;
                    case "debug.go.to.casino":
                        CloseDebug();
                        // Closes the panel and fires GrabBossRewardEvent.
                        app.controller.eventsController.SetEvent(new GrabBossRewardEvent());
                        break;
                    case "debug.clear.room":
                        ClearRoom();
                        CloseDebug();
                        break;
                    case "debug.go.to.boss":
                        // Boss jump happens in two steps: the navigation is hidden and the picker
                        // is shown, and GoToBoss runs only after a boss is chosen in ChooseBoss
                        // state.
                        HideNavigation();
                        ShowBossView();
                        break;
                    case "debug.go.to.treasure":
                        HideNavigation();
                        GoToTreasure();
                        // Each jump sets the current room, replays the room entry visuals in
                        // ResetRoom, then closes the panel, which restores the saved camera
                        // position at once.
                        ResetRoom();
                        CloseDebug();
                        break;
                    case "debug.go.to.shop":
                        HideNavigation();
                        GoToShop();
                        ResetRoom();
                        CloseDebug();
                        break;
                    case "debug.go.to.bonegame":
                        HideNavigation();
                        GoToBoneGame();
                        ResetRoom();
                        CloseDebug();
                        break;
                    case "debug.commit.suicide":
                        // Passes -10f with a null source to TakeDamage, then closes the panel.
                        app.controller.TakeDamage(-10f, null);
                        CloseDebug();
                        break;
                    case "debug.max.out.mana":
                        MaxOutMana();
                        break;
                    case "debug.bone.combo":
                        MakeCombo(Block.BlockType.Bone);
                        break;
                    case "debug.booger.combo":
                        MakeCombo(Block.BlockType.Booger);
                        break;
                    case "debug.heart.combo":
                        MakeCombo(Block.BlockType.Heart);
                        break;
                    case "debug.pee.combo":
                        MakeCombo(Block.BlockType.Pee);
                        break;
                    case "debug.poo.combo":
                        MakeCombo(Block.BlockType.Poop);
                        break;
                    case "debug.tooth.combo":
                        MakeCombo(Block.BlockType.Tooth);
                        break;
                    case "debug.make.a.champion":
                        MakeAChampion();
                        break;
                    case "debug.add.random.spell":
                        AddRandomSpell();
                        break;
                    case "debug.add.random.stat":
                        AddRandomStat();
                        break;
                }
                break;

            // debug select room
            case DebugState.SelectRoom:
                switch (_event_path)
                {
                    case "debug.select.room":
                        // Loads the clicked layout into the current room and opens the editor on
                        // it, so the stored layout can be changed and saved back with SaveRoom.
                        LoadRoom(((DebugRoomDetailsView)_target).roomIndex);
                        OpenRoomDebug();
                        state = DebugState.Room;
                        break;
                    case "debug.exit":
                        CloseDebug();
                        break;
                }
                break;

            // debug delete room
            case DebugState.DeleteSelectedRoom:
                switch (_event_path)
                {
                    case "debug.select.room":
                        // Deletes the layout and lists the rooms again, staying in delete mode, so
                        // several rooms can be removed in a row.
                        DeleteRoom(((DebugRoomDetailsView)_target).roomIndex);
                        ListRoomLayouts();
                        break;
                    case "debug.exit":
                        CloseDebug();
                        break;
                }
                break;

            // spells
            case DebugState.Spells:
                switch (_event_path)
                {
                    case "debug.apply":
                        // Applies the slots, closes the panel, then calls ShowSpellReady with
                        // true.
                        ApplySpells();
                        CloseDebug();
                        app.controller.ShowSpellReady(true);
                        break;
                    case "debug.done":
                        // In the spell panel Done cancels the pick in progress rather than
                        // finishing an edit.
                        CancelAddSpell();
                        break;
                    case "debug.exit":
                        CloseDebug();
                        break;
                    case "debug.select.spell":
                        SelectSpellType((DebugSpellView)_target);
                        break;
                }
                break;

            // trinkets
            case DebugState.Trinkets:
                switch (_event_path)
                {
                    case "debug.apply":
                        // Trinkets from the slots replace the character's list before the panel
                        // closes.
                        ApplyTrinkets();
                        CloseDebug();
                        break;
                    case "debug.done":
                        CancelAddTrinket();
                        break;
                    case "debug.exit":
                        CloseDebug();
                        break;
                    case "debug.select.trinket":
                        SelectTrinketType((DebugTrinketView)_target);
                        break;
                }
                break;
            case DebugState.ChooseBoss:
                switch (_event_path)
                {
                    case "debug.select.boss":
                        // The chosen boss is stored in the model before GoToBoss sends the player
                        // toward the boss room.
                        app.model.bossName = ((DebugBossNameView)_target).bossName;
                        GoToBoss();
                        CloseDebug();
                        break;
                }
                break;
        }
    }
    #endregion // EVENTS_HANDLER
}
