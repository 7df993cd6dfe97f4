/*
 * Applies a chosen math operation (sine, cosine, lerp, add or subtract) to a float, a vector or a
 * position, driven by a time argument and by scalar or per-axis value and rate settings. The clamp
 * field picks the clamping: ClampInValue clamps the input first, ClampOutValue clamps computed
 * terms, and any mode other than None makes Clamp and ClampPosition act. EvaluatePosition reads
 * value3Position, so Update must be called with the current origin before it.
 */
using UnityEngine;

namespace ParticlePlayground{
	[System.Serializable]
	/// <summary>
	/// Math manipulator property.
	/// </summary>
	public class MathManipulatorProperty{

		/// <summary>
		/// The type.
		/// </summary>
		public MATHMANIPULATORTYPE type;
		/// <summary>
		/// The property.
		/// </summary>
		public MATHMANIPULATORPROPERTY property;
		/// <summary>
		/// The clamp.
		/// </summary>
		public MATHMANIPULATORCLAMP clamp;
		/// <summary>
		/// The clamp floor.
		/// </summary>
		public float clampFloor;
		/// <summary>
		/// The clamp ceil.
		/// </summary>
		public float clampCeil = 10f;
		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>The value.</value>
		public float value = 1f;
		/// <summary>
		/// The value3.
		/// </summary>
		public Vector3 value3 = Vector3.up;
		/// <summary>
		/// Gets or sets the rate.
		/// </summary>
		/// <value>The rate.</value>
		public float rate = 1f;
		/// <summary>
		/// The rate3.
		/// </summary>
		public Vector3 rate3 = Vector3.up;

		/// <summary>
		/// Cached origin plus value3; the position Lerp targets it and ClampPosition centres its
		/// bounds on it. Clone does not copy it, so a clone holds zero here until Update runs.
		/// </summary>
		private Vector3 value3Position;

		/// <summary>
		/// Update the specified position.
		/// </summary>
		/// <param name="position">Position.</param>
		public void Update(Vector3 position){
			this.value3Position = position + this.value3;
		}

		/// <summary>
		/// Evaluate the specified inValue and time.
		/// </summary>
		/// <param name="inValue">In value.</param>
		/// <param name="time">Time.</param>
		public Vector3 Evaluate(Vector3 inValue, float time){
			// Input clamping happens before the operation only in ClampInValue mode; in
			// ClampOutValue mode the ClampOut helpers do the clamping instead.
			if(this.clamp == MATHMANIPULATORCLAMP.ClampInValue){
				inValue = this.Clamp(inValue);
			}
			
			switch(type){
			case MATHMANIPULATORTYPE.Sin:
				// An axis whose value3 component is zero passes through unchanged; otherwise it
				// oscillates around the input, e.g. x=1, value3.x=2, rate3.x=1, time=π/2 gives 3.
				return new Vector3(value3.x != 0 ? ClampOut(inValue.x + Mathf.Sin(time * rate3.x) * value3.x) : inValue.x, value3.y != 0 ? ClampOut(inValue.y + Mathf.Sin(time * rate3.y) * value3.y) : inValue.y, value3.z != 0 ? ClampOut(inValue.z + Mathf.Sin(time * rate3.z) * value3.z) : inValue.z);
			case MATHMANIPULATORTYPE.Cos:
				// Unlike Sin, the whole result is clamped again whenever clamp is not None, so
				// ClampInValue also bounds the output here.
				return Clamp(new Vector3(value3.x != 0 ? ClampOut(inValue.x + Mathf.Cos(time * rate3.x) * value3.x) : inValue.x, value3.y != 0 ? ClampOut(inValue.y + Mathf.Cos(time * rate3.y) * value3.y) : inValue.y, value3.z != 0 ? ClampOut(inValue.z + Mathf.Cos(time * rate3.z) * value3.z) : inValue.z));
			case MATHMANIPULATORTYPE.Lerp:
				// Mathf.Lerp clamps its t to 0..1, so once time*rate3 reaches 1 the axis sits at
				// the value3 target, which is clamped in ClampOutValue mode.
				return Clamp(new Vector3(value3.x != 0 ? Mathf.Lerp(inValue.x, ClampOut(value3.x), time * rate3.x) : inValue.x, value3.y != 0 ? Mathf.Lerp(inValue.y, ClampOut(value3.y), time * rate3.y) : inValue.y, value3.z != 0 ? Mathf.Lerp(inValue.z, ClampOut(value3.z), time * rate3.z) : inValue.z));
			case MATHMANIPULATORTYPE.Add:
				// Only the delta value3*rate3*time is clamped, not the sum, so the result can fall
				// outside floor..ceil.
				return inValue + ClampOut(Vector3.Scale(value3, rate3)*time);
			case MATHMANIPULATORTYPE.Subtract:
				return inValue - ClampOut(Vector3.Scale(value3, rate3)*time);
			}
			return inValue;
		}

		/// <summary>
		/// Evaluates the position.
		/// </summary>
		/// <returns>The position.</returns>
		/// <param name="inValue">In value.</param>
		/// <param name="time">Time.</param>
		public Vector3 EvaluatePosition(Vector3 inValue, float time){
			if(this.clamp == MATHMANIPULATORCLAMP.ClampInValue){
				inValue = this.Clamp(inValue);
			}
			switch(type){
			case MATHMANIPULATORTYPE.Sin:
				// Position variants add the offset on every axis without skipping zero components,
				// then clamp around value3Position.
				return ClampPosition(new Vector3(inValue.x + (Mathf.Sin(time * rate3.x) * value3.x), inValue.y + (Mathf.Sin(time * rate3.y) * value3.y), inValue.z + (Mathf.Sin(time * rate3.z) * value3.z)));
			case MATHMANIPULATORTYPE.Cos:
				return ClampPosition(new Vector3(inValue.x + (Mathf.Cos(time * rate3.x) * value3.x), inValue.y + (Mathf.Cos(time * rate3.y) * value3.y), inValue.z + (Mathf.Cos(time * rate3.z) * value3.z)));
			case MATHMANIPULATORTYPE.Lerp:
				// Targets value3Position rather than value3, so the lerp moves toward the origin
				// last passed to Update, shifted by value3.
				return ClampPosition(new Vector3(Mathf.Lerp(inValue.x, value3Position.x, time * rate3.x), Mathf.Lerp(inValue.y, value3Position.y, time * rate3.y), Mathf.Lerp(inValue.z, value3Position.z, time * rate3.z)));
			case MATHMANIPULATORTYPE.Add:
				return ClampPosition(inValue + Vector3.Scale(value3, rate3)*time);
			case MATHMANIPULATORTYPE.Subtract:
				return ClampPosition(inValue - Vector3.Scale(value3, rate3)*time);
			}
			return inValue;
		}
		/// <summary>
		/// Evaluate the specified inValue and time.
		/// </summary>
		/// <param name="inValue">In value.</param>
		/// <param name="time">Time.</param>
		public float Evaluate(float inValue, float time){
			if(this.clamp == MATHMANIPULATORCLAMP.ClampInValue){
				inValue = this.Clamp(inValue);
			}
			switch(type){
			case MATHMANIPULATORTYPE.Sin:
				// The float Sin and Cos cases return the scaled wave itself instead of adding it
				// to inValue; a zero value returns inValue unchanged.
				return value != 0 ? ClampOut(Mathf.Sin(time * rate) * value) : inValue;
			case MATHMANIPULATORTYPE.Cos:
				return value != 0 ? ClampOut(Mathf.Cos(time * rate) * value) : inValue;
			case MATHMANIPULATORTYPE.Lerp:
				return value != 0 ? Mathf.Lerp(inValue, ClampOut(value), time * rate) : inValue;
			case MATHMANIPULATORTYPE.Add:
				return ClampOut(inValue + value*rate*time);
			case MATHMANIPULATORTYPE.Subtract:
				return ClampOut(inValue - value*rate*time);
			}
			return inValue;
		}

		#region Clamp
		/// <summary>
		/// Acts for both ClampInValue and ClampOutValue; floor and ceil default to 0 and 10.
		/// </summary>
		float Clamp(float val){
			if(this.clamp == MATHMANIPULATORCLAMP.None){
				return val;
			}
			else{
				return Mathf.Clamp(val, this.clampFloor, this.clampCeil);
			}
		}
		Vector3 Clamp(Vector3 val){
			if(this.clamp == MATHMANIPULATORCLAMP.None){
				return val;
			}
			val = new Vector3(Mathf.Clamp(val.x, this.clampFloor, this.clampCeil), Mathf.Clamp(val.y, this.clampFloor, this.clampCeil), Mathf.Clamp(val.z, this.clampFloor, this.clampCeil));
			return val;
		}
		Vector3 ClampPosition(Vector3 val){
			if(this.clamp == MATHMANIPULATORCLAMP.None){
				return val;
			}
			// Bounds are relative to value3Position: with floor 0, ceil 10 and value3Position.y 1,
			// y is kept within 1..11.
			val = new Vector3(Mathf.Clamp(val.x, this.value3Position.x + this.clampFloor, this.value3Position.x + this.clampCeil), Mathf.Clamp(val.y, this.value3Position.y + this.clampFloor, this.value3Position.y + this.clampCeil), Mathf.Clamp(val.z, this.value3Position.z + this.clampFloor, this.value3Position.z + this.clampCeil));
			return val;
		}
		/// <summary>
		/// Clamps only in ClampOutValue mode, so in ClampInValue mode intermediate terms are left
		/// alone.
		/// </summary>
		float ClampOut(float val){
			if(this.clamp != MATHMANIPULATORCLAMP.ClampOutValue){
				return val;
			}
			return Clamp(val);
		}
		Vector3 ClampOut(Vector3 val){
			if(this.clamp != MATHMANIPULATORCLAMP.ClampOutValue){
				return val;
			}
			return Clamp(val);
		}
		#endregion

		/// <summary>
		/// Clone this instance.
		/// </summary>
		public MathManipulatorProperty Clone(){
			return new MathManipulatorProperty (){type = type, property = property, clamp = clamp, clampFloor = clampFloor, clampCeil = clampCeil, value = value, value3 = value3, rate = rate, rate3 = rate3};
		}
	}

}
