/*
 * Holds the selected operation, file names relative to the data folder and loaded room data, and
 * fetches template lists from the same object.
 */
using UnityEngine;

public class RoomDataModel : RoomDataElement
{
    public enum DataState {Nothing = 0, SaveEnemyKey = 1, ImportCSV = 2, ExportCSV = 3, BuildRoomsByTemplate = 4};
    public LayoutSaveData roomData;
    public DataState whatToDo;
    public string importFileName;
    public string exportFileName;

    public RoomDataTemplateModel templates
    {
        get { return GetComponent<RoomDataTemplateModel>(); }
    }
}
