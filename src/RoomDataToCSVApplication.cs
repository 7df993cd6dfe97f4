/*
 * Root component linking the model, view and controller for every element.
 */
using UnityEngine;

public class RoomDataToCSVApplication : MonoBehaviour
{
    public RoomDataModel model;
    public RoomDataView view;
    public RoomDataController controller;
}
