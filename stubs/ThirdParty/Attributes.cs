// Stand-ins for two outside attributes: System.Attributes.DefaultAttribute (a default value noted
// on a field) and Sirenix Odin Inspector's ReadOnlyAttribute (a field shown but not editable in
// the inspector). Both only mark fields.
namespace System.Attributes
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class DefaultAttribute : Attribute
	{
		public DefaultAttribute(bool value)
		{
		}
	}
}

namespace Sirenix.OdinInspector
{
	[System.AttributeUsage(System.AttributeTargets.Field | System.AttributeTargets.Property)]
	public class ReadOnlyAttribute : System.Attribute
	{
	}
}
