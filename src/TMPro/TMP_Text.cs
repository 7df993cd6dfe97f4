/*
 * Shared large-value constants for TMP_Text, plus an enum that tags which call the text input came
 * from.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public partial class TMP_Text : MaskableGraphic
	{
		protected static Color32 s_colorWhite = new Color32(255, 255, 255, 255);
		/// <summary>
		/// As a float, 2147483647f rounds to 2147483648.
		/// </summary>
		protected static Vector2 k_LargePositiveVector2 = new Vector2(2147483647f, 2147483647f);
		protected static Vector2 k_LargeNegativeVector2 = new Vector2(-2147483647f, -2147483647f);
		protected static float k_LargePositiveFloat = 32767f;
		protected static float k_LargeNegativeFloat = -32767f;
		protected static int k_LargePositiveInt = 2147483647;
		protected static int k_LargeNegativeInt = -2147483647;

		protected enum TextInputSources
		{
			Text = 0,
			SetText = 1,
			SetCharArray = 2,
			String = 3
		}
	}
}
