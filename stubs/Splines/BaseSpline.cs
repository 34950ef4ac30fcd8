// Stand-in for the Bezier spline asset (BezierSplineComponent, BaseSpline): a Catmull-Rom curve through control points walked by distance.
using System.Collections.Generic;
using UnityEngine;

public class BezierSplineComponent : MonoBehaviour
{
    // Control points in this object's local space.
    public List<Vector3> points = new List<Vector3>();

    [System.NonSerialized] BaseSpline spline;

    public BaseSpline Spline
    {
        get
        {
            if (spline == null)
            {
                spline = new BaseSpline();
                foreach (Vector3 p in points) spline.m_points.Add(new BaseSpline.SplinePoint { m_point = p });
                spline.Build();
            }
            return spline;
        }
    }
}

// Points are in the local space of the owning component; an iterator given SetTransform reports world positions.
public class BaseSpline
{
    public class SplinePoint
    {
        public Vector3 m_point;
    }

    public List<SplinePoint> m_points = new List<SplinePoint>();

    const int Steps = 8;
    readonly List<Vector3> samples = new List<Vector3>();
    readonly List<float> lengths = new List<float>();
    readonly List<float> pointLengths = new List<float>();

    public float Length { get { return lengths.Count == 0 ? 0f : lengths[lengths.Count - 1]; } }

    public int GetPointCount() { return m_points.Count; }

    // Recomputes the sampled curve and its arc-length table after the points changed.
    public void Build()
    {
        samples.Clear(); lengths.Clear(); pointLengths.Clear();
        for (int i = 0; i < m_points.Count; i++)
        {
            if (i == 0) AddSample(P(0));
            else
            {
                Vector3 p0 = P(i - 2), p1 = P(i - 1), p2 = P(i), p3 = P(i + 1);
                for (int s = 1; s < Steps; s++)
                {
                    float t = s / (float)Steps, t2 = t * t, t3 = t2 * t;
                    AddSample(0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3));
                }
                AddSample(p2);
            }
            pointLengths.Add(Length);
        }
    }

    Vector3 P(int i) { return m_points[Mathf.Clamp(i, 0, m_points.Count - 1)].m_point; }

    void AddSample(Vector3 v)
    {
        lengths.Add(samples.Count == 0 ? 0f : Length + (v - samples[samples.Count - 1]).magnitude);
        samples.Add(v);
    }

    // Appends other's points shifted by offset (after turning them by angle degrees around Y). With skipJoint,
    // a first point that repeats this spline's last point is left out.
    public void AppendSpline(BaseSpline other, Vector3 offset, bool skipJoint, float angle)
    {
        Quaternion rot = Quaternion.Euler(0f, angle, 0f);
        for (int i = 0; i < other.m_points.Count; i++)
        {
            Vector3 p = (angle != 0f ? rot * other.m_points[i].m_point : other.m_points[i].m_point) + offset;
            if (i == 0 && skipJoint && m_points.Count > 0 && (m_points[m_points.Count - 1].m_point - p).sqrMagnitude < 1e-4f) continue;
            m_points.Add(new SplinePoint { m_point = p });
        }
    }

    // Drops the leading points whose z is below z and returns the curve length they covered.
    public float RemovePointsBeforeZ(float z)
    {
        if (pointLengths.Count != m_points.Count) Build();
        int k = 0;
        while (k < m_points.Count - 1 && m_points[k].m_point.z < z) k++;
        float removed = k > 0 ? pointLengths[k] : 0f;
        m_points.RemoveRange(0, k);
        return removed;
    }

    public SplineIterator GetIterator() { return new SplineIterator(this, false); }
    public SplineIterator GetReverseIterator() { return new SplineIterator(this, true); }

    int Segment(float d)
    {
        int lo = 0, hi = lengths.Count - 1;
        while (hi - lo > 1) { int mid = (lo + hi) / 2; if (lengths[mid] <= d) lo = mid; else hi = mid; }
        return lo;
    }

    internal Vector3 PositionAt(float d)
    {
        if (samples.Count == 0) return Vector3.zero;
        if (samples.Count == 1) return samples[0];
        int k = Segment(d);
        float len = lengths[k + 1] - lengths[k];
        float t = len > 0f ? Mathf.Clamp01((d - lengths[k]) / len) : 0f;
        return samples[k] + (samples[k + 1] - samples[k]) * t;
    }

    internal Vector3 TangentAt(float d)
    {
        if (samples.Count < 2) return Vector3.forward;
        for (int k = Segment(d); k < samples.Count - 1; k++)
            if (lengths[k + 1] > lengths[k]) return (samples[k + 1] - samples[k]).normalized;
        for (int k = samples.Count - 1; k > 0; k--)
            if (lengths[k] > lengths[k - 1]) return (samples[k] - samples[k - 1]).normalized;
        return Vector3.forward;
    }

    // Offsets are distances from the spline's first point for both directions; a reverse iterator starts at
    // the far end and walks back to 0.
    public class SplineIterator
    {
        readonly BaseSpline spline;
        readonly bool reverse;
        Transform transform;
        float offset;

        internal SplineIterator(BaseSpline spline, bool reverse)
        {
            this.spline = spline;
            this.reverse = reverse;
            offset = reverse ? spline.Length : 0f;
        }

        public void SetTransform(Transform t) { transform = t; }
        public void SetOffset(float o) { offset = o; }
        public float GetOffset() { return offset; }

        // Moves d along the direction of travel; true once the end (the start for a reverse iterator) is reached.
        public bool Iterate(float d)
        {
            offset += reverse ? -d : d;
            if (!reverse && offset >= spline.Length) { offset = spline.Length; return true; }
            if (reverse && offset <= 0f) { offset = 0f; return true; }
            return false;
        }

        public Vector3 GetPosition()
        {
            Vector3 p = spline.PositionAt(offset);
            return transform != null ? transform.TransformPoint(p) : p;
        }

        public Vector3 GetTangent()
        {
            Vector3 t = spline.TangentAt(offset);
            if (reverse) t = -t;
            return transform != null ? transform.TransformDirection(t).normalized : t;
        }
    }
}
