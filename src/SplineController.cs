/// <summary>
/// A smooth curve through its object's children, in order, travelled over duration seconds. It
/// sets itself up when it wakes; Setup reads the nodes again.
/// </summary>
public class SplineController : UnityEngine.MonoBehaviour
{
	public float duration = 10f;
	private UnityEngine.Transform[] _nodes = new UnityEngine.Transform[0];
	private bool _closed;

	public void Awake()
	{
		Setup(false);
	}

	/// <summary>
	/// closed makes the curve run on from the last node back to the first.
	/// </summary>
	public void Setup(bool closed)
	{
		_closed = closed;
		System.Collections.Generic.List<UnityEngine.Transform> nodes = new System.Collections.Generic.List<UnityEngine.Transform>();
		foreach (UnityEngine.Transform child in transform)
			nodes.Add(child);
		_nodes = nodes.ToArray();
	}

	/// <summary>
	/// A Catmull-Rom curve through the nodes' positions; past the end it stays at the last node.
	/// </summary>
	public UnityEngine.Vector3 getPointAtTime(float t)
	{
		int i;
		float f = Segment(t, out i);
		UnityEngine.Vector3 p0 = Node(i - 1).position, p1 = Node(i).position, p2 = Node(i + 1).position, p3 = Node(i + 2).position;
		return 0.5f * (2 * p1 + (p2 - p0) * f + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (f * f) + (3 * p1 - p0 - 3 * p2 + p3) * (f * f * f));
	}

	/// <summary>
	/// Interpolates between the rotations of the two nodes around time t.
	/// </summary>
	public UnityEngine.Quaternion GetQuaternionAtTime(float t)
	{
		int i;
		float f = Segment(t, out i);
		return UnityEngine.Quaternion.Slerp(Node(i).rotation, Node(i + 1).rotation, f);
	}

	private float Segment(float t, out int index)
	{
		int segments = _closed ? _nodes.Length : _nodes.Length - 1;
		float u = UnityEngine.Mathf.Clamp01(t / duration) * segments;
		index = System.Math.Min(UnityEngine.Mathf.FloorToInt(u), segments - 1);
		return u - index;
	}

	private UnityEngine.Transform Node(int i)
	{
		if (_closed)
			return _nodes[(i % _nodes.Length + _nodes.Length) % _nodes.Length];
		return _nodes[UnityEngine.Mathf.Min(System.Math.Max(i, 0), _nodes.Length - 1)];
	}
}
