// Part of the Unity engine stand-in: Transform and RectTransform, positions computed through the parent chain.
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		Transform p;
		internal readonly List<Transform> kids = new List<Transform>();
		internal virtual void Take(Transform o) { lp = o.lp; lr = o.lr; ls = o.ls; }
		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion localRotation { get => lr; set => lr = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 position { get => p == null ? lp : p.TransformPoint(lp); set => lp = p == null ? value : p.InverseTransformPoint(value); }
		public Quaternion rotation { get => p == null ? lr : p.rotation * lr; set => lr = p == null ? value : Quaternion.Inverse(p.rotation) * value; }
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => p == null ? ls : Vector3.Scale(p.lossyScale, ls);
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 TransformPoint(Vector3 v) { var l = lp + lr * Vector3.Scale(ls, v); return p == null ? l : p.TransformPoint(l); }
		public Vector3 InverseTransformPoint(Vector3 v) => Div(Quaternion.Inverse(lr) * ((p == null ? v : p.InverseTransformPoint(v)) - lp), ls);
		static float D(float a, float b) => b == 0 ? 0 : a / b;
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(D(a.x, b.x), D(a.y, b.y), D(a.z, b.z));
		public void Translate(Vector3 t) => position += rotation * t;
		public void Rotate(Vector3 axis, float angle) => lr = lr * Quaternion.AngleAxis(angle, axis);
		public void RotateAround(Vector3 axis, float angle) => rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation;
		public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
		public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) { var d = worldPosition - position; if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp); }

		public Transform parent { get => p; set => SetParent(value); }
		public Transform root => p == null ? this : p.root;
		public int childCount => kids.Count;
		public int hierarchyCapacity { get; set; }
		public void SetParent(Transform parent) => SetParent(parent, true);
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == null) parent = null;
			for (var a = parent; a != null; a = a.p) if (a == this) return;
			Vector3 wp = position, wsc = lossyScale; Quaternion wr = rotation;
			Link(parent);
			if (worldPositionStays) { position = wp; rotation = wr; ls = p == null ? wsc : Div(wsc, p.lossyScale); }
			Engine.Refresh(gameObject);
		}
		internal void Link(Transform parent) { p?.kids.Remove(this); p = parent; p?.kids.Add(this); }
		public Transform GetChild(int index) => kids[index];
		public Transform Find(string n)
		{
			var t = this;
			foreach (var part in n.Split('/')) if ((t = t.kids.Find(k => k.name == part)) == null) return null;
			return t;
		}
		public int GetSiblingIndex() => p == null ? 0 : p.kids.IndexOf(this);
		public void SetSiblingIndex(int index) { if (p == null) return; p.kids.Remove(this); p.kids.Insert(Mathf.Clamp(index, 0, p.kids.Count), this); }
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
		public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
	}
	public class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f), sizeDelta = new Vector2(100, 100);
		internal override void Take(Transform o)
		{
			base.Take(o);
			if (o is RectTransform r) { anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot; sizeDelta = r.sizeDelta; }
		}
		Rect ParentRect => parent is RectTransform r ? r.rect : new Rect(0, 0, 0, 0);
		Vector2 AnchorRef { get { var pr = ParentRect; var a = anchorMin + Vector2.Scale(anchorMax - anchorMin, pivot); return pr.min + Vector2.Scale(a, pr.size); } }
		public Rect rect { get { var s = sizeDelta + Vector2.Scale(anchorMax - anchorMin, ParentRect.size); return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y); } }
		public Vector2 anchoredPosition { get => (Vector2)localPosition - AnchorRef; set { var a = AnchorRef; localPosition = new Vector3(value.x + a.x, value.y + a.y, localPosition.z); } }
		public Vector2 offsetMin { get => anchoredPosition - Vector2.Scale(sizeDelta, pivot); set { var d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2.Scale(d, new Vector2(1 - pivot.x, 1 - pivot.y)); } }
		public Vector2 offsetMax { get => anchoredPosition + Vector2.Scale(sizeDelta, new Vector2(1 - pivot.x, 1 - pivot.y)); set { var d = value - offsetMax; sizeDelta += d; anchoredPosition += Vector2.Scale(d, pivot); } }
		public void GetLocalCorners(Vector3[] corners)
		{
			var r = rect;
			corners[0] = new Vector3(r.xMin, r.yMin); corners[1] = new Vector3(r.xMin, r.yMax); corners[2] = new Vector3(r.xMax, r.yMax); corners[3] = new Vector3(r.xMax, r.yMin);
		}
		public void GetWorldCorners(Vector3[] corners) { GetLocalCorners(corners); for (int i = 0; i < 4; i++) corners[i] = TransformPoint(corners[i]); }
	}
}
