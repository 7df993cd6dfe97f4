using UnityEngine;

namespace ParticlePlayground{
	/// <summary>
	/// Collision cache.
	/// </summary>
	[System.Serializable]
	public class CollisionCache{

		#region Data

		/// <summary>
		/// The has collided.
		/// </summary>
		[HideInInspector]
		public bool[] hasCollided;
		/// <summary>
		/// The collision position.
		/// </summary>
		[HideInInspector]
		public Vector3[] collisionPosition;
		/// <summary>
		/// The collision normal.
		/// </summary>
		[HideInInspector]
		public Vector3[] collisionNormal;
		/// <summary>
		/// The collision transform.
		/// </summary>
		[HideInInspector]
		public Transform[] collisionTransform;
		/// <summary>
		/// The collision gameobject.
		/// </summary>
		[HideInInspector]
		public GameObject[] collisionGameObject;
		/// <summary>
		/// The collision transform position.
		/// </summary>
		[HideInInspector]
		public Vector3[] collisionTransformPosition;
		/// <summary>
		/// The sticky position.
		/// </summary>
		[HideInInspector]
		public Vector3[] stickyPosition;
		#endregion

		#region Initalization

		/// <summary>
		/// Initializes a new instance of the <see cref="ParticlePlayground.CollisionCache"/> class.
		/// </summary>
		/// <param name="amount">Amount.</param>
		public CollisionCache(int amount){
			// All arrays share the length amount and are indexed per particle. With amount 0 the
			// modulo in the setters throws DivideByZeroException.
			this.hasCollided = new bool[amount];
			this.collisionPosition = new Vector3[amount];
			this.collisionNormal = new Vector3[amount];
			this.collisionTransform = new Transform[amount];
			this.collisionGameObject = new GameObject[amount];
			this.collisionTransformPosition = new Vector3[amount];
			this.stickyPosition = new Vector3[amount];
		}

		#endregion
		#region Setter

		/// <summary>
		/// Set the specified index, position, normal and transform.
		/// </summary>
		/// <param name="index">Index.</param>
		/// <param name="position">Position.</param>
		/// <param name="normal">Normal.</param>
		/// <param name="transform">Transform.</param>
		public void Set(int index, Vector3 position, Vector3 normal, Transform transform){
			// The index wraps: with 100 slots, index 103 writes slot 3. A negative index leaves a
			// negative remainder and throws.
			index %= this.hasCollided.Length;
			this.hasCollided[index] = true;
			this.collisionPosition[index] = position;
			this.collisionNormal[index] = normal;
			this.collisionTransform[index] = transform;
			// transform must be non-null. Its GameObject is kept for the active check in
			// UpdateStickyPosition.
			this.collisionGameObject[index] = transform.gameObject;
		}
		/// <summary>
		/// Sets the sticky.
		/// </summary>
		/// <param name="index">Index.</param>
		/// <param name="position">Position.</param>
		/// <param name="normal">Normal.</param>
		/// <param name="offset">Offset.</param>
		/// <param name="transform">Transform.</param>
		public void SetSticky(int index, Vector3 position, Vector3 normal, float offset, Transform transform){
			index %= this.hasCollided.Length;
			this.hasCollided[index] = true;
			this.collisionPosition[index] = position;
			this.collisionNormal[index] = normal;
			this.collisionTransform[index] = transform;
			this.collisionGameObject[index] = transform.gameObject;
			// The hit point, pushed out along the normal by offset, is stored in transform's local
			// space so it follows the object's later moves, rotations and scaling.
			this.collisionTransformPosition[index] = transform.InverseTransformPoint(position + this.collisionNormal[index] * offset);
		}
		#endregion

		#region Getter
		/// <summary>
		/// Updates the sticky position.
		/// </summary>
		/// <param name="index">Index.</param>
		public void UpdateStickyPosition(int index){
			index %= this.stickyPosition.Length;
			// Destroyed objects compare equal to null here. A missing or inactive target clears
			// the flag, and stickyPosition keeps its last value.
			if(this.collisionGameObject[index] != null && this.collisionGameObject[index].activeSelf && this.collisionGameObject[index].activeInHierarchy){
				this.stickyPosition[index] = this.collisionTransform[index].TransformPoint(this.collisionTransformPosition[index]);
			}
			else{
				this.hasCollided[index] = false;
			}
		}
		#endregion
		#region Setter
		/// <summary>
		/// Reset the specified index.
		/// </summary>
		/// <param name="index">Index.</param>
		public void Reset(int index){
			index %= this.hasCollided.Length;
			this.hasCollided[index] = false;
		}
		/// <summary>
		/// Clears the collisions.
		/// </summary>
		public void ClearCollisions(){
			// Only the flags are cleared. Positions and references stay until overwritten.
			for(int i = 0; i < this.hasCollided.Length; i++){
				this.hasCollided[i] = false;
			}
		}
		#endregion

		/// <summary>
		/// Clone this instance.
		/// </summary>
		public CollisionCache Clone(){
			// Array.Clone copies elements, so the clone refers to the same Transforms.
			return new CollisionCache (this.collisionPosition.Length) { hasCollided = (bool[])this.hasCollided.Clone (), collisionPosition = (Vector3[])this.collisionPosition.Clone (), collisionNormal = (Vector3[])this.collisionNormal.Clone (), collisionTransform = (Transform[])this.collisionTransform.Clone (), collisionGameObject = (GameObject[])this.collisionGameObject.Clone (), collisionTransformPosition = (Vector3[])this.collisionTransformPosition.Clone (), stickyPosition = (Vector3[])this.stickyPosition.Clone () };
		}
	}
}
