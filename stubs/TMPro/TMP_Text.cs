// Stand-in for TextMeshPro's TMP_Text, the half src/TMPro/TMP_Text.cs lacks: the text and its font
// size, kept as set (color comes from Graphic). Nothing is drawn.
namespace TMPro
{
	public partial class TMP_Text
	{
		protected string m_text = string.Empty;
		protected float m_fontSize = 36f;

		public virtual string text
		{
			get { return m_text; }
			set { m_text = value; }
		}

		public float fontSize
		{
			get { return m_fontSize; }
			set { m_fontSize = value; }
		}

		public void SetText(string text)
		{
			this.text = text;
		}
	}
}
