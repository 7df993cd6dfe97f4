using UnityEngine;

/// <summary>
/// The game scene's starting script: sets the run's first event, FloorStartEvent, once the scene is up.
/// </summary>
public class FloorStarter : BumboElement
{
	void Start()
	{
		app.controller.eventsController.SetEvent(new FloorStartEvent());
	}
}
