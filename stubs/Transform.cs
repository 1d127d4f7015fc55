/*
 * Stand-in for the Unity engine's Transform: position, rotation and scale under a parent.
 * Rotations are kept as quaternions; Euler angles are read and set in Unity's Z, X, Y order.
 */
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
	/// <summary>
	/// Holds each object's position, rotation and scale relative to its parent, with rotations as
	/// System.Numerics quaternions, and gets world values by walking up the chain of parents.
	/// </summary>
	public class Transform : Component
	{
		Vector3 local;
		N.Quaternion localRotation = N.Quaternion.Identity;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// Setting the parent keeps the world position and rotation but leaves localScale
				// as it was, so a child put under a scaled parent changes its world size; Unity
				// also adjusts the local scale to keep the world scale.
				Vector3 p = position;
				N.Quaternion r = Rotation;
				SetParent(value);
				position = p;
				Rotation = r;
			}
		}

		internal void SetParent(Transform value)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null)
				value.children.Add(this);
		}

		internal void CopyLocal(Transform source)
		{
			local = source.local;
			localRotation = source.localRotation;
			localScale = source.localScale;
		}

		public Vector3 localPosition
		{
			get { return local; }
			set { local = value; }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? local : parentTransform.TransformPoint(local); }
			set { local = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		internal N.Quaternion Rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.Rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : N.Quaternion.Inverse(parentTransform.Rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get
			{
				N.Quaternion q = Rotation;
				N.Vector3 r = N.Vector3.Transform(N.Vector3.UnitX, q);
				N.Vector3 u = N.Vector3.Transform(N.Vector3.UnitY, q);
				N.Vector3 f = N.Vector3.Transform(N.Vector3.UnitZ, q);
				float x = Mathf.Asin(Mathf.Clamp(-f.Y, -1, 1));
				if (Mathf.Abs(f.Y) > 0.9999f)
					return Degrees(x, Mathf.Atan2(-r.Z, r.X), 0);
				return Degrees(x, Mathf.Atan2(f.X, f.Z), Mathf.Atan2(r.Y, u.Y));
			}
			set { Rotation = Euler(value.x, value.y, value.z); }
		}

		static Vector3 Degrees(float x, float y, float z)
		{
			return new Vector3(Wrap(x * Mathf.Rad2Deg), Wrap(y * Mathf.Rad2Deg), Wrap(z * Mathf.Rad2Deg));
		}

		static float Wrap(float a)
		{
			a %= 360;
			if (a < 0)
				a += 360;
			return a >= 360 ? 0 : a + 0f;
		}

		internal static N.Quaternion Euler(float x, float y, float z)
		{
			return N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
		{
			N.Quaternion e = Euler(xAngle, yAngle, zAngle);
			if (relativeTo == Space.Self)
				localRotation = N.Quaternion.Normalize(localRotation * e);
			else
				Rotation = N.Quaternion.Normalize(e * Rotation);
		}

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position = position + (relativeTo == Space.Self ? TransformDirection(translation) : translation);
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z));
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return Vector3.From(N.Vector3.Transform(direction.ToNumerics(), Rotation));
		}

		Vector3 TransformPoint(Vector3 p)
		{
			Vector3 w = local + Vector3.From(N.Vector3.Transform(Vector3.Scale(localScale, p).ToNumerics(), localRotation));
			return parentTransform == null ? w : parentTransform.TransformPoint(w);
		}

		Vector3 InverseTransformPoint(Vector3 w)
		{
			if (parentTransform != null)
				w = parentTransform.InverseTransformPoint(w);
			Vector3 p = Vector3.From(N.Vector3.Transform((w - local).ToNumerics(), N.Quaternion.Inverse(localRotation)));
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}
	}
}
