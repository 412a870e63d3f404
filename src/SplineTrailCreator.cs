/*
 * At Awake, places one child GameObject per diamond along the numbered child nodes. Diamonds go at
 * fixed spacing on straight segments, or at random offsets around a Catmull-Rom curve. The
 * component then removes itself, so generation runs once. OnDrawGizmos previews the same layout
 * from the same nodes and settings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
//水晶链创建器，根据节点生成水晶
public class SplineTrailCreator : MonoBehaviour {
    [Tooltip("水晶类型")]
    [SerializeField]
    public  DiamondDictionary.DiamondType diamondType;
    [Tooltip("水晶是否随机旋转")]
    [SerializeField]
    public bool RandomRotation;
    [Tooltip("true为直线，false为CatmullRom曲线")]
    [SerializeField]
    public bool DrawStrightLine;
    [SerializeField]
    [Tooltip("直线:水晶间隔；曲线:一条线上水晶数量")]
    public int spawnThickness = 1;

    [Tooltip("曲线:水晶在生成平面上的偏差")]
    [SerializeField]
    public float width = 1.0f;
    [Tooltip("曲线:水晶在法向量上的偏差")]
    [SerializeField]
    public float trailPlaneNormalOffset = 0f;
    [Tooltip("曲线:生成水晶平面的法向量")]
    [SerializeField]
    public Vector3 trailPlaneNormal = Vector3.forward;
    [Tooltip("曲线:各位置偏差系数，用于放大缩小偏差")]
    [SerializeField]
    public float startScale = 1.0f;
    [Tooltip("曲线:各位置偏差系数，用于放大缩小偏差")]
    [SerializeField]
    public float middleScale = 1.0f;
    [Tooltip("曲线:各位置偏差系数，用于放大缩小偏差")]
    [SerializeField]
    public float endScale = 1.0f;
    public void Awake()
    {
        List<Transform> nodes = GetNodes();
        if (DrawStrightLine)
        {
            GenerateStrigheLine(nodes);
        }
        else
        {
            GenerateTrail(nodes);
        }
        // DestroyImmediate removes only this component, leaving the created children and the nodes
        // in place.
        DestroyImmediate(this);
    }
	//根据子节点，获得节点List
    private List<Transform> GetNodes()
    {
        List<Transform> nodes = new List<Transform>();
        // Names are read as 1, 2, 3 and so on, and the first missing number ends the list, so
        // children 1, 2 and 4 give two nodes.
        int i = 1;
        Transform ts = transform.FindChild(i.ToString());
        while (ts != null)
        {
            nodes.Add(ts);
            ++i;
            ts = transform.FindChild(i.ToString());
        }
        return nodes;
    }
	//获得节点点之间的水晶
    protected void GenerateTrail(IList<Transform> transforms)
    {
        if (transforms.Count < 2) return;

        for (int i = 0; i < transforms.Count - 1; i++)
        {
            // The outer knots are clamped to the ends, so the first and last segments reuse their
            // end node as the extra control point.
            Vector3 knot1 = transforms[Mathf.Max(i - 1, 0)].position;
            Vector3 knot2 = transforms[i].position;
            Vector3 knot3 = transforms[i + 1].position;
            Vector3 knot4 = transforms[Mathf.Min(i + 2, transforms.Count - 1)].position;

            for (int j = 0; j < spawnThickness; j++)
            {
                // t is the diamond's position along the whole trail, from 0 up to just below 1.
                // For example, three nodes with spawnThickness 2 give t = 0, 0.25, 0.5 and 0.75.
                float t = (float)(i * spawnThickness + j) / ((transforms.Count - 1) * spawnThickness);
                // u runs from 0 to just below 1 within a segment, so the last node itself never
                // gets a diamond.
                float u = (float)j / spawnThickness;
                Vector3 spawnPos = GetPointWithOffsetFromSplineSegment(knot1, knot2, knot3, knot4, u, UnityEngine.Random.Range(-1.0f, 1.0f) * width * 0.5f * GetScaleForState(t));
                SpawnObjectToPosition(spawnPos);
            }
        }
    }
	//位置加权
    protected float GetScaleForState(float t)
    {
        // Blends the three scales by position: t=0 gives startScale, 0.5 gives middleScale and 1
        // gives endScale. For example, t=0.25 gives half startScale plus half middleScale, and
        // t=0.75 gives half middleScale plus half endScale.
        float startWeight = Mathf.Min(Mathf.Max(1.0f - t * 2f, 0f), 1.0f);
        float endWeight = Mathf.Max((t - 0.5f) * 2f, 0f);
        return startScale * startWeight + middleScale * (1f - startWeight - endWeight) + endScale * endWeight;
    }
    //可视化曲线
    protected void DrawDebugSpline(IList<Transform> transforms, int samplePointsPerSegment)
    {
        if (transforms.Count < 2) return;

        Vector3 prevVisPos = transforms[0].position;

        for (int i = 0; i < transforms.Count - 1; i++)
        {
            Vector3 knot1 = transforms[Mathf.Max(i - 1, 0)].position;
            Vector3 knot2 = transforms[i].position;
            Vector3 knot3 = transforms[i + 1].position;
            Vector3 knot4 = transforms[Mathf.Min(i + 2, transforms.Count - 1)].position;

            for (int k = 0; k < samplePointsPerSegment; k++)
            {
                float u = (float)k / samplePointsPerSegment;
                float t = (float)(i * samplePointsPerSegment + k) / ((transforms.Count - 1) * samplePointsPerSegment);
                float scaleForState = GetScaleForState(t);
                Vector3 splinePos = UtilityFunctions.InterpolateFromCatmullRomSpline(knot1, knot2, knot3, knot4, u);
                UnityEngine.Gizmos.color = UnityEngine.Color.white;
                UnityEngine.Gizmos.DrawLine(prevVisPos, splinePos);

                Vector3 splineNormal = GetSplineNormal(UtilityFunctions.CatmullRomTangent(knot1, knot2, knot3, knot4, u));
                UnityEngine.Gizmos.color = UnityEngine.Color.green;
                if (Mathf.Approximately(0, width))
                {
                    Gizmos.DrawSphere(splinePos, 0.25f);
                }
                else
                {
                    // The green bar spans the sideways offset range at this point; the random
                    // shift along trailPlaneNormal is not drawn.
                    Gizmos.DrawLine((splinePos - 0.5f * width * splineNormal * scaleForState), (splinePos + 0.5f * width * splineNormal * scaleForState));
                }
                prevVisPos = splinePos;
            }
        }
    }
	//创建水晶
    protected void SpawnObjectToPosition(Vector3 pos)
    {
        // For an unmapped type, an error is logged and the name comes back empty, but the child is
        // still created.
        string r = DiamondDictionary.GetNameByType(diamondType);
        GameObject go = new GameObject(r);
        go.transform.parent = this.gameObject.transform;
        go.transform.position = pos;
        if (RandomRotation)
            go.transform.rotation = Quaternion.AngleAxis(UnityEngine.Random.Range(0f, 360f), Vector3.forward);
    }
	//获得法向量
    protected Vector3 GetSplineNormal(Vector3 tangent)
    {
        // The result lies in the plane whenever the tangent does. A tangent that is zero or
        // parallel to trailPlaneNormal normalizes to zero, giving no sideways offset.
        Vector3 cross = Vector3.Cross(tangent, trailPlaneNormal);
        return cross.normalized;
    }
	//根据偏移获得水晶生成位置
    protected Vector3 GetPointWithOffsetFromSplineSegment(Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4, float t, float offset)
    {
        Vector3 pp = UtilityFunctions.InterpolateFromCatmullRomSpline(p1, p2, p3, p4, t);
        Vector3 splineNormal = GetSplineNormal(UtilityFunctions.CatmullRomTangent(p1, p2, p3, p4, t));
        return pp + splineNormal * (offset) + UnityEngine.Random.Range(-trailPlaneNormalOffset, trailPlaneNormalOffset) * trailPlaneNormal;
    }
    protected void OnDrawGizmos()
    {
        List<Transform> nodes = GetNodes();
        if (DrawStrightLine)
        {
            DrawDebugStrightLine(nodes);
        }
        else
        {
            DrawDebugSpline(nodes, spawnThickness);
        }
    }

    //生成水晶直线
    protected void GenerateStrigheLine(IList<Transform> nodes)
    {
        // Zero spacing is rejected here because it would never advance spawnStart.
        if (nodes.Count < 2 || spawnThickness == 0)
        {
            return;
        }
        for (int i = 0;i < nodes.Count - 1;i++)
        {	
            Vector3 start = nodes[i].position;
            Vector3 end = nodes[i + 1].position;
            // Two nodes at the same position give a zero direction, so distance starts at 0 and
            // that segment spawns nothing.
            Vector3 directionNormal = (end-start).normalized;
            Vector3 spawnStart = start;
            float distance = Vector3.Dot(start - end, directionNormal);
            // distance is the signed position of the next step relative to end. A 5-unit segment
            // with spacing 2 spawns at 0, 2 and 4; a 4-unit one spawns at 0 and 2, leaving its end
            // point to the next segment.
            while (distance < 0)
            {
                Vector3 spawnEnd = spawnStart + directionNormal * spawnThickness;
                distance = Vector3.Dot(spawnEnd - end, directionNormal);
                SpawnObjectToPosition(spawnStart);
                spawnStart = spawnEnd;
            }
        }

    }
    //debug模式下可视化水晶链位置
    protected void DrawDebugStrightLine(IList<Transform> nodes)
    {
        if (nodes.Count < 2 || spawnThickness == 0)
        {
            return;
        }
        for (int i = 0; i < nodes.Count - 1; i++)
        {
            Vector3 start = nodes[i].position;
            Vector3 end = nodes[i + 1].position;
            Vector3 directionNormal = (end-start).normalized;
            Vector3 spawnStart = start;
            float distance = Vector3.Dot(start - end, directionNormal);
            // Mirrors GenerateStrigheLine's stepping, drawing each step as a white line with a
            // green sphere where a diamond would go.
            while (distance < 0)
            {
                Vector3 spawnEnd = spawnStart + directionNormal * spawnThickness;
                distance = Vector3.Dot(spawnEnd - end, directionNormal);
                UnityEngine.Gizmos.color = UnityEngine.Color.white;
                UnityEngine.Gizmos.DrawLine(spawnStart, spawnEnd);
                UnityEngine.Gizmos.color = UnityEngine.Color.green;
                Gizmos.DrawSphere(spawnStart, 0.25f);
                spawnStart = spawnEnd;
            }

        }
    }
}
