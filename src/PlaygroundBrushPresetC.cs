using UnityEngine;
using ParticlePlayground;

/// <summary>
/// Playground brush preset.
/// </summary>
public class PlaygroundBrushPresetC : MonoBehaviour{
	/// <summary>
	/// Gets or sets the name of the preset.
	/// </summary>
	/// <value>The name of the preset.</value>
	public string presetName = "Brush";
	/// <summary>
	/// The texture.
	/// </summary>
	public Texture2D texture;
	/// <summary>
	/// The detail.
	/// </summary>
	public BRUSHDETAILC detail;
	/// <summary>
	/// The exceed max stops paint.
	/// </summary>
	public bool exceedMaxStopsPaint;
	/// <summary>
	/// The scale.
	/// </summary>
	public float scale = 1;
	/// <summary>
	/// The distance.
	/// </summary>
	public float distance = 10000;
	/// <summary>
	/// The spacing.
	/// </summary>
	public float spacing = 0.10f;
	
}
