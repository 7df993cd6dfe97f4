/*
 * Spawns a ring of short-lived debris objects at a world position. Gibs gathers prefabs from the
 * public arrays named by the requested types, clones as many as the size's count, and sends each
 * outward on its own DOTween hop. Each clone destroys itself when its sequence ends.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class GibsView : BumboElement
{
	/// <summary>
	/// Aliases share the value of a base member, so each alias looks up the same entry in sizes as
	/// its base (Boss spawns as many as ExtraLarge).
	/// </summary>
	public enum Size
	{
		Small,
		Medium,
		Large,
		ExtraLarge,
		Tiny = Small, Mini = Small, Single = Small, None = Small,
		Normal = Medium,
		Big = Large, Large_Left = Large, Bumbo = Large,
		huge = ExtraLarge, Boss = ExtraLarge
	}
	
	public enum Type
	{
		Boogers,
		Bones,
		Eyes,
		Flesh,
		Guts,
		Poop,
		SplurtBlood,
		SplurtBoogers,
		SplurtPoop,
		Teeth
	}

	/// <summary>
	/// Number of pieces spawned per size, filled in the constructor: 10, 20, 30 and 50.
	/// </summary>
	private Dictionary<Size, int> sizes;

	public GibObjectView[] boogers;
	
	public GibObjectView[] bones;

	public GibObjectView[] eyes;

	public GibObjectView[] flesh;

	public GibObjectView[] guts;

	public GibObjectView[] poop;

	public GibObjectView[] splurtBlood;

	public GibObjectView[] splurtBoogers;

	public GibObjectView[] splurtPoop;

	public GibObjectView[] teeth;
	
	public GibsView()
	{
		sizes = new Dictionary<Size, int>();
		sizes.Add(Size.Small, 10);
		sizes.Add(Size.Medium, 20);
		sizes.Add(Size.Large, 30);
		sizes.Add(Size.ExtraLarge, 50);
	}
	
	/// <summary>
	/// Each type is checked only for presence, so listing a type twice does not double its prefabs.
	/// If no listed type has prefabs, nothing spawns.
	/// </summary>
	public void Gibs(Vector3 _position, Size _size, List<Type> _types)
	{
		List<GibObjectView> gibPieces = new List<GibObjectView>();
		if (_types.IndexOf(Type.Boogers) >= 0)
		{
			gibPieces.AddRange(boogers);
		}
		if (_types.IndexOf(Type.Bones) >= 0)
		{
			gibPieces.AddRange(bones);
		}
		if (_types.IndexOf(Type.Eyes) >= 0)
		{
			gibPieces.AddRange(eyes);
		}
		if (_types.IndexOf(Type.Flesh) >= 0)
		{
			gibPieces.AddRange(flesh);
		}
		if (_types.IndexOf(Type.Guts) >= 0)
		{
			gibPieces.AddRange(guts);
		}
		if (_types.IndexOf(Type.Poop) >= 0)
		{
			gibPieces.AddRange(poop);
		}
		if (_types.IndexOf(Type.SplurtBlood) >= 0)
		{
			gibPieces.AddRange(splurtBlood);
		}
		if (_types.IndexOf(Type.SplurtBoogers) >= 0)
		{
			gibPieces.AddRange(splurtBoogers);
		}
		if (_types.IndexOf(Type.SplurtPoop) >= 0)
		{
			gibPieces.AddRange(splurtPoop);
		}
		if (_types.IndexOf(Type.Teeth) >= 0)
		{
			gibPieces.AddRange(teeth);
		}
		if (gibPieces.Count > 0)
		{
			// Pieces are spread evenly around the Y axis: Medium gives 20 pieces 18 degrees apart.
			float angle = 360f / sizes[_size];
			for (short i = 0; i < sizes[_size]; i++)
			{
				// Prefabs are used in turn: with 3 prefabs, pieces 0, 3 and 6 reuse the first.
				int index = i % gibPieces.Count;
				GameObject gibObject = GameObject.Instantiate<GibObjectView>(gibPieces[index]).GetComponent<GibObjectView>().gameObject;
				gibObject.transform.position = _position;
				gibObject.SetActive(true);
				
				float jumpHeight = Random.Range(0f, 0.75f);
				float jumpWidth = Random.Range(0.5f, 1.5f);
				float jumpSpeedMod = Random.Range(0.75f, 1f);
				
				// Lands 2 × jumpWidth units out, between 1 and 3 units from the start.
				Vector3 target = _position + Quaternion.Euler(new Vector3(0f, angle * i, 0f)) * (2 * Vector3.forward) * jumpWidth;
				float x = target.x;
				float z = target.z;

				Sequence gibJump = DOTween.Sequence();
				// The rise and the fall run one after the other, taking 0.3 × jumpSpeedMod each.
				// The horizontal moves are inserted at time 0 and last the whole 0.6 ×
				// jumpSpeedMod, so the arc ends 0.5 below the start.
				gibJump.Append(gibObject.transform.DOMoveY(_position.y + jumpHeight, 0.3f * jumpSpeedMod).SetEase(Ease.OutQuad)).Append(gibObject.transform.DOMoveY(_position.y - 0.5f, 0.3f * jumpSpeedMod).SetEase(Ease.InQuad)).Insert(0f, gibObject.transform.DOMoveX(x, 0.6f * jumpSpeedMod).SetEase(Ease.Linear)).Insert(0f, gibObject.transform.DOMoveZ(z, 0.6f * jumpSpeedMod).SetEase(Ease.Linear)).OnComplete(delegate
				{
					Destroy(gibObject);
				});
			}		
		}
	}
}
