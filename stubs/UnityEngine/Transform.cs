// Stand-in for Unity's Transform and RectTransform: a parent chain with local position, z turn and
// scale (a negative scale flips), world position and turn worked out through the parents.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentValue;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent { get { return parentValue; } set { SetParent(value); } }
		public Transform root => parentValue == null ? this : parentValue.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		internal void CopyLocal(Transform to)
		{
			to.localPosition = localPosition;
			to.localScale = localScale;
			to.localEulerAngles = localEulerAngles;
		}

		/// <summary>Links without any message or active-state change; the caller refreshes.</summary>
		internal void AttachTo(Transform p)
		{
			if (parentValue != null)
			{
				parentValue.children.Remove(this);
			}
			parentValue = p;
			if (p != null)
			{
				p.children.Add(this);
			}
		}

		public void SetParent(Transform p) => SetParent(p, true);

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale, euler = eulerAngles;
			bool wasRoot = parentValue == null;
			AttachTo(p);
			if (p == null && wasRoot == false && !gameObject.isPrefab)
			{
				PlayerLoop.roots.Add(gameObject);
			}
			else if (p != null)
			{
				PlayerLoop.roots.Remove(gameObject);
			}
			if (worldPositionStays)
			{
				position = pos;
				eulerAngles = euler;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x, localScale.x), Div(scale.y, ps.y, localScale.y), Div(scale.z, ps.z, localScale.z));
			}
			gameObject.RefreshActive();
		}

		static float Div(float a, float b, float keep) => b == 0f ? keep : a / b;

		// The local-to-world map: x' = m00 x + m01 y + tx, y' = m10 x + m11 y + ty, z' = sz z + tz.
		void Matrix(out float m00, out float m01, out float m10, out float m11, out float tx, out float ty, out float sz, out float tz)
		{
			// Only the z turn enters the map; x and y angles are stored but move nothing, unlike
			// Unity, which applies the full 3D rotation.
			float a = localEulerAngles.z * Mathf.PI / 180f, c = Mathf.Cos(a), s = Mathf.Sin(a);
			float l00 = c * localScale.x, l01 = -s * localScale.y, l10 = s * localScale.x, l11 = c * localScale.y;
			if (parentValue == null)
			{
				m00 = l00; m01 = l01; m10 = l10; m11 = l11;
				tx = localPosition.x; ty = localPosition.y; sz = localScale.z; tz = localPosition.z;
				return;
			}
			float p00, p01, p10, p11, ptx, pty, psz, ptz;
			parentValue.Matrix(out p00, out p01, out p10, out p11, out ptx, out pty, out psz, out ptz);
			m00 = p00 * l00 + p01 * l10; m01 = p00 * l01 + p01 * l11;
			m10 = p10 * l00 + p11 * l10; m11 = p10 * l01 + p11 * l11;
			tx = p00 * localPosition.x + p01 * localPosition.y + ptx;
			ty = p10 * localPosition.x + p11 * localPosition.y + pty;
			sz = psz * localScale.z; tz = psz * localPosition.z + ptz;
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			float m00, m01, m10, m11, tx, ty, sz, tz;
			Matrix(out m00, out m01, out m10, out m11, out tx, out ty, out sz, out tz);
			return new Vector3(m00 * p.x + m01 * p.y + tx, m10 * p.x + m11 * p.y + ty, sz * p.z + tz);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			float m00, m01, m10, m11, tx, ty, sz, tz;
			Matrix(out m00, out m01, out m10, out m11, out tx, out ty, out sz, out tz);
			float det = m00 * m11 - m01 * m10;
			if (det == 0f)
			{
				return Vector3.zero;
			}
			float x = p.x - tx, y = p.y - ty;
			return new Vector3((m11 * x - m01 * y) / det, (-m10 * x + m00 * y) / det, sz == 0f ? 0f : (p.z - tz) / sz);
		}

		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
			set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}

		public Vector3 lossyScale
		{
			get
			{
				Vector3 p = parentValue == null ? Vector3.one : parentValue.lossyScale;
				return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			}
		}

		public Vector3 eulerAngles
		{
			// The angles are plain sums and are not wrapped, so a result such as 450 or -90 can
			// come back; Unity returns eulerAngles in the 0 to 360 range.
			get { return parentValue == null ? localEulerAngles : parentValue.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parentValue == null ? value : value - parentValue.eulerAngles; }
		}
	}

	/// <summary>
	/// RectTransform adds nothing here: it has none of Unity's anchors, pivot or size and behaves
	/// as a plain Transform.
	/// </summary>
	public class RectTransform : Transform { }
}
