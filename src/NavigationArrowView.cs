/*
 * Clicking the arrow sends a navigation.move notification carrying its direction.
 */
using UnityEngine;

public class NavigationArrowView : BumboElement
{
	public Direction direction;
	void OnMouseDown()
	{
		app.Notify("navigation.move", this, new object[] {direction});
	}
	
	public enum Direction
	{
		Up,
		Down,
		Left,
		Right
	}
}
