/*
 * Declares attribute types that describe how fields should appear in the Unity inspector.
 * Subclasses of InspectorAttribute derive from PropertyAttribute and pick a field's control: a
 * plain field, slider, toggle, group, enum mask or min-max slider. Each one carries a label and
 * string members for a tooltip, a property to use, and visibility and enabled checks. Subclasses
 * of DecorationAttribute add extras around a field, such as spaces, headers, separators, buttons
 * and help boxes. Several of these can be stacked on one field, each with an order value. The
 * types only hold data.
 */
using System;
using UnityEngine;
namespace Inspector.Decorations
{
	/// <summary>
	/// AllowMultiple lets one field carry several decorations, and every subclass constructor
	/// passes its order up to this one.
	/// </summary>
	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)]
	public abstract class DecorationAttribute : Attribute
	{
		public readonly int order;
		/// <summary>
		/// Holds a member name as a string; nothing here resolves it to a member.
		/// </summary>
		public string visibleCheck;
		
		public DecorationAttribute (int order)
		{
			this.order = order;
		}
	}
}



namespace Inspector
{
	/// <summary>
	/// AllowMultiple defaults to false, so the same attribute type can't be repeated on one field.
	/// </summary>
	[AttributeUsage (AttributeTargets.Field)]
	public abstract class InspectorAttribute : PropertyAttribute
	{
		public readonly string label;
		public string tooltip;
		public string useProperty;
		public string visibleCheck;
		public string enabledCheck;
		public int indentLevel;
		
		/// <summary>
		/// The parameterless form leaves label null.
		/// </summary>
		public InspectorAttribute () : this (null)
		{
		}

		public InspectorAttribute (string label)
		{
			this.label = label;
		}
	}
}

namespace Inspector
{
	public class FieldAttribute : InspectorAttribute
	{
		/// <summary>
		/// Defaults to true unless it is set as a named argument.
		/// </summary>
		public bool allowSceneObjects = true;
		
		public FieldAttribute () : base (null)
		{
		}

		public FieldAttribute (string label) : base (label)
		{
		}
	}
}

namespace Inspector
{
	public class SliderAttribute : InspectorAttribute
	{
		public float minValue;
		public float maxValue;
		
		public SliderAttribute () : base (null)
		{
		}

		public SliderAttribute (string label) : base (label)
		{
		}
		
		/// <summary>
		/// Without this overload, minValue and maxValue keep the float default of zero.
		/// </summary>
		public SliderAttribute (string label, float minValue, float maxValue) : base (label)
		{
			this.minValue = minValue;
			this.maxValue = maxValue;
		}
	}
}

namespace Inspector
{
	public class ToggleAttribute : InspectorAttribute
	{
		public bool flipped;
		public ToggleAttribute () : base (null)
		{
		}

		public ToggleAttribute (string label) : base (label)
		{
		}
	}
}

namespace Inspector
{
	/// <summary>
	/// Groups the next fields in to corresponding group.
	/// Group will hold all the consecutive fields following its appearance".
	/// </summary>
	public class GroupAttribute : InspectorAttribute
	{
		/// <summary>
		/// Defaults to true, so the group is drawn with a foldout unless it is turned off.
		/// </summary>
		public bool drawFoldout = true;

		public GroupAttribute () : base (null)
		{
		}
		
		public GroupAttribute (string label) : base (label)
		{
		}
	}
}

namespace Inspector
{
	public class EnumMaskAttribute : InspectorAttribute
	{
		public EnumMaskAttribute () : base (null)
		{
		}

		public EnumMaskAttribute (string label) : base (label)
		{
		}
	}
}

namespace Inspector
{
	/// <summary>
	/// Attribute on the field of Vector2 Type
	/// It will allows get exact two float values clampted by 2 values.
	/// </summary>
	public class MinMaxSliderAttribute : InspectorAttribute
	{
		public float minValue;

		public float maxValue;

		/// <summary>
		/// Defaults to true, alongside the range bounds that default to zero when no range is
		/// passed.
		/// </summary>
		public bool showFields = true;

		public MinMaxSliderAttribute () : base (null)
		{
		}

		public MinMaxSliderAttribute (string label) : base (label)
		{
		}
		
		public MinMaxSliderAttribute (string label, float minValue, float maxValue) : base (label)
		{
			this.minValue = minValue;
			this.maxValue = maxValue;
		}
	}
}

namespace Inspector.Decorations
{
	public class SpaceAttribute : DecorationAttribute
	{
		public readonly int height;
		
		public SpaceAttribute (int order, int height) : base (order)
		{
			this.height = height;
		}
	}
}

namespace Inspector.Decorations
{
	public class HeaderAttribute : DecorationAttribute
	{
		public readonly string header;
		
		public HeaderAttribute (int order, string header) : base (order)
		{
			this.header = header;
		}
	}
}

namespace Inspector.Decorations
{
	public class LineSeparatorAttribute : DecorationAttribute
	{
		/// <summary>
		/// Defaults to 60 unless it is set as a named argument.
		/// </summary>
		public float padding = 60;
		
		public LineSeparatorAttribute (int order) : base (order)
		{
		}
	}
}

namespace Inspector.Decorations
{
	public class ButtonAttribute : DecorationAttribute
	{
		public readonly string label;
		/// <summary>
		/// Names the method to call as a string, in the same way the check members name members.
		/// </summary>
		public readonly string callback;
		public string tooltip;
		public float width = 200f;
		public float height = 28f;
		
		public ButtonAttribute (int order, string label, string callback) : base (order)
		{
			this.label = label;
			this.callback = callback;
		}
	}
}

namespace Inspector.Decorations
{
	/// <summary>
	/// Info, warning and error boxes differ only by type, and all share the message and a default
	/// width of 420.
	/// </summary>
	public abstract class HelpBoxAttribute : DecorationAttribute
	{
		public readonly string message;
		public float width = 420;
		
		public HelpBoxAttribute (int order, string message) : base (order)
		{
			this.message = message;
		}
	}
}

namespace Inspector.Decorations
{
	public class InfoBoxAttribute : HelpBoxAttribute
	{
		public InfoBoxAttribute (int order, string message) : base (order, message)
		{
		}
	}
}

namespace Inspector.Decorations
{
	public class WarningBoxAttribute : HelpBoxAttribute
	{
		public WarningBoxAttribute (int order, string message) : base (order, message)
		{
		}
	}

}

namespace Inspector.Decorations
{
	public class ErrorBoxAttribute : HelpBoxAttribute
	{
		public ErrorBoxAttribute (int order, string message) : base (order, message)
		{
		}
	}
}
