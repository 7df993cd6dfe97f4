// Stand-in for TextMeshPro's text components: TextMeshPro (text in the world) and
// TextMeshProUGUI (text on a canvas). Both are plain TMP_Text.
namespace TMPro
{
	public class TextMeshPro : TMP_Text
	{
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}
}
