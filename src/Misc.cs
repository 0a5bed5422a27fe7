/*
 * Provides 2D polygon geometry: signed angles, point-in-polygon tests, areas, cutting a polygon
 * along a segment, and triangulation. A cut builds a circular doubly linked ring of vertices and
 * moves it into a frame where the segment runs along the positive x-axis from 0 to its length. It
 * then splices in the points where edges cross the segment and rewires the ring into separate
 * pieces. The width-based cut runs two parallel single cuts, keeps only the pieces outside the
 * strip, and filters them by area, which triangulates each piece. Triangulation splits its own
 * ring of vertex indices recursively until only triangles are left.
 */
using System.Timers;
using System.Collections.Generic;
using System.Security.Cryptography;

using UnityEngine;


public class Misc
{
    #region CalcIncludedAngle2D

    /// <summary>
    /// Returns degrees in [-180, 180]. The sign comes from the z of the cross product of the inputs
    /// widened to Vector3, so a counterclockwise turn is positive: from (1,0) to (0,1) gives cross
    /// z = 1 and a result of +90.
    /// </summary>
    public static float CalcIncludedAngle2D(Vector2 from, Vector2 to)
    {
        return Vector3.Cross(from, to).z > 0 ? Vector2.Angle(from, to) : -Vector2.Angle(from, to);
    }
    #endregion

    #region CutPolygon2D

    /// <summary>
    /// Node of the circular doubly linked vertex ring used while cutting; pos is in world space and
    /// invPos is in the cut-line frame.
    /// </summary>
    protected class PolygonCutPoint
    {
        public Vector2 pos = Vector2.zero;
        public Vector2 invPos = Vector2.zero;
        public PolygonCutPoint next = null;
        public PolygonCutPoint prev = null;
    }

    /// <summary>
    /// Even-odd ray test: counts edges whose y-span straddles point.y and whose crossing at that
    /// height lies left of the point. For the square (0,0),(2,0),(2,2),(0,2) and point (1,1), only
    /// the x=0 edge passes, so one toggle gives true. Vertex order does not matter; points exactly
    /// on an edge may fall either way.
    /// </summary>
    public static bool IsPointInPoly2D(Vector2 point, Vector2[] poly)
    {
        bool inside = false;
        for (int index = 0, prev = poly.Length - 1; index < poly.Length; prev = index++)
        {
            if ((poly[index].y > point.y) != (poly[prev].y > point.y) && (point.x > (poly[index].x + (poly[prev].x - poly[index].x) * (poly[index].y - point.y) / (poly[index].y - poly[prev].y))))
                inside = !inside;
        }
        return inside;
    }

    /// <summary>
    /// Shoelace formula for one triangle; only x and y of p3 are read. For (0,0),(2,0),(0,2) the
    /// sum is 2*2 = 4, and half of it gives 2.
    /// </summary>
    public static float CalcTriangleArea2D(Vector2 p1, Vector2 p2, Vector3 p3)
    {
        float area = Mathf.Abs(0.5f * (p1.x * p2.y + p2.x * p3.y + p3.x * p1.y - p1.x * p3.y - p2.x * p1.y - p3.x * p2.y));
        return area;
    }
    /// <summary>
    /// Fewer than three points give 0. A triangle is measured directly; larger polygons sum the
    /// triangles from Polygon2Triangles2D, so the result is only as good as that triangulation.
    /// </summary>
    public static float CalcPolygonArea2D(Vector2[] points)
    {
        if (points.Length == 3)
        {
            return CalcTriangleArea2D(points[0], points[1], points[2]);
        }
        else if (points.Length > 3)
        {
            int[] triangles;
            float area = 0;

            Polygon2Triangles2D(points, out triangles);
            for (int i = 0; i < triangles.Length; i += 3)
            {
                area += CalcTriangleArea2D(points[triangles[i]], points[triangles[i + 1]], points[triangles[i + 2]]);
            }
            return area;
        }
        else
        {
            return 0.0f;
        }
    }

    /// <summary>
    /// Side is 1 when the piece's first vertex off the cut line is left of the start-to-end
    /// direction (positive y in the cut frame), -1 when it is right, and 0 when every vertex lies
    /// on the line.
    /// </summary>
    public class PolygonPointSet
    {
        public List<Vector2> Points;
        public int Side;
    }

    /// <summary>
    /// Cuts a strip of width cutLineWidth centred on the segment. The left edge keeps pieces on its
    /// left and the right edge keeps pieces on its right, so the strip itself is discarded. Pieces
    /// with area at or below minArea are dropped. The result is true whenever both edge cuts
    /// succeed, even if filtering empties the list.
    /// </summary>
    public static bool CutPolygon2D(Vector2 start, Vector2 end, float cutLineWidth, float minArea, Vector2[] points, out List<PolygonPointSet> polygons)
    {
        Vector2 offsetAxis = (end - start).normalized * (cutLineWidth * 0.5f);
        // Swapping (x, y) to (-y, x) turns the half-width vector 90 degrees counterclockwise, so
        // the L points sit on the left; a width of 0.2 shifts each edge by 0.1.
        offsetAxis = new Vector2(-offsetAxis.y, offsetAxis.x);

        Vector2 startL = start + offsetAxis;
        Vector2 endL = end + offsetAxis;

        Vector2 startR = start - offsetAxis;
        Vector2 endR = end - offsetAxis;

        polygons = new List<PolygonPointSet>();
        List<PolygonPointSet> polysL, polysR;
        // Short-circuit: when the left cut fails, the right cut is not attempted and the list
        // stays empty.
        if (CutPolygon2D(startL, endL, points, out polysL) && CutPolygon2D(startR, endR, points, out polysR))
        {
            for (int i = 0; i < polysL.Count; ++i)
            {
                if (polysL[i].Side == 1 && (CalcPolygonArea2D(polysL[i].Points.ToArray()) > minArea))
                {
                    polygons.Add(polysL[i]);
                }
            }

            for (int i = 0; i < polysR.Count; ++i)
            {
                if (polysR[i].Side == -1 && (CalcPolygonArea2D(polysR[i].Points.ToArray()) > minArea))
                {
                    polygons.Add(polysR[i]);
                }
            }

            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Returns false with polygons null for null or short input or when no edge crosses the
    /// segment; otherwise it returns true only if at least one piece was built.
    /// </summary>
    public static bool CutPolygon2D(Vector2 start, Vector2 end, Vector2[] points, out List<PolygonPointSet> polygons)
    {
        polygons = null;
        if (points == null || points.Length < 3)
        {
            return false;
        }

        bool inside = false;
        // Whether start lies inside decides whether the first crossing along the segment is an
        // exit with no entry before it.
        inside = IsPointInPoly2D(start, points);

        PolygonCutPoint first = new PolygonCutPoint();
        first.pos = points[0];
        PolygonCutPoint cur = first;
        PolygonCutPoint next = null;
        for (int i = 1; i < points.Length; ++i)
        {
            next = new PolygonCutPoint();
            next.pos = points[i];

            next.prev = cur;
            next.prev.next = next;

            cur = next;
        }
        if (next != null)
        {
            next.next = first;
            first.prev = next;
        }

        // The value is in degrees, as Quaternion.Euler expects. mat maps the cut frame to world
        // space, and invMat maps world points so that start becomes the origin and end lies on +x:
        // start (1,1) and end (1,4) give newEnd (3,0).
        float radian = CalcIncludedAngle2D(Vector2.right, end - start);
        Matrix4x4 mat = Matrix4x4.TRS(start, Quaternion.Euler(0, 0, radian), Vector3.one);
        Matrix4x4 invMat = mat.inverse;

        Vector2 newEnd = invMat.MultiplyPoint(end);

        PolygonCutPoint head = first;
        do
        {
            head.invPos = invMat.MultiplyPoint(head.pos);
            head = head.next;
        } while (head != first);

        head = first;
        List<PolygonCutPoint> cutPoints = new List<PolygonCutPoint>(8);
        do
        {
            // An edge crosses the line when its endpoints are on opposite sides of y = 0, with y
            // exactly 0 counted as below. Edges lying wholly left of the start or right of the end
            // are skipped before the crossing is computed.
            if (((head.invPos.y > 0) != (head.next.invPos.y > 0)) && !(head.invPos.x < 0 && head.next.invPos.x < 0) &&
                !(head.invPos.x > newEnd.x && head.next.invPos.x > newEnd.x))
            {
                // Linear interpolation of x at y = 0: the edge (1,-1) to (3,1) gives a weight of
                // 1/(1+1) = 0.5 and x = 1 + 2*0.5 = 2.
                float factor = Mathf.Abs(head.invPos.y) / (Mathf.Abs(head.invPos.y) + Mathf.Abs(head.next.invPos.y));
                factor = head.invPos.x + (head.next.invPos.x - head.invPos.x) * factor;

                // Only crossings strictly between start and end are kept.
                if (factor > 0 && factor < newEnd.x)
                {
                    PolygonCutPoint cut = new PolygonCutPoint();
                    cut.invPos = new Vector2(factor, 0);
                    cut.pos = mat.MultiplyPoint(cut.invPos);

                    cut.prev = head;
                    cut.next = head.next;

                    cut.next.prev = cut;
                    cut.prev.next = cut;

                    // Jumps past the new node so that its outgoing half-edge, which starts on the
                    // line, is not tested again; the continue skips the normal advance.
                    head = cut.next;

                    // Insertion keeps cutPoints sorted by distance along the segment, with equal
                    // values placed after existing ones, so crossings alternate between entering
                    // and leaving.
                    bool inserted = false;
                    for (int i = 0; i < cutPoints.Count; ++i)
                    {
                        if (cut.invPos.x < cutPoints[i].invPos.x)
                        {
                            cutPoints.Insert(i, cut);
                            inserted = true;
                            break;
                        }
                    }
                    if (!inserted)
                    {
                        cutPoints.Add(cut);
                    }

                    continue;
                }
            }
            head = head.next;
        } while (head != first);

        if (cutPoints.Count > 0)
        {
            if (inside) // first point is inside polygon
            {
                // Unlinking the node restores the original edge it had split.
                PolygonCutPoint cut = cutPoints[0];

                cut.prev.next = cut.next;
                cut.next.prev = cut.prev;

                cutPoints.RemoveAt(0);
            }
            if (cutPoints.Count % 2 == 1) // last point is inside polygon
            {
                PolygonCutPoint cut = cutPoints[cutPoints.Count - 1];

                cut.prev.next = cut.next;
                cut.next.prev = cut.prev;

                cutPoints.RemoveAt(cutPoints.Count - 1);
            }

            // Each entry/exit pair is a chord that splits the ring in two. The entry node now
            // jumps straight to the exit node, and new copies cutStart/cutEnd close the other loop
            // from the node before the exit back to what followed the entry. The copies set only
            // pos and next, so their invPos stays at zero.
            List<PolygonCutPoint> startNodes = new List<PolygonCutPoint>(4);
            for (int i = 0; i < cutPoints.Count; i += 2)
            {
                PolygonCutPoint cutStart = new PolygonCutPoint();
                PolygonCutPoint cutEnd = new PolygonCutPoint();

                cutStart.pos = cutPoints[i].pos;
                cutStart.next = cutPoints[i].next;

                cutEnd.pos = cutPoints[i + 1].pos;
                cutEnd.next = cutStart;

                cutPoints[i + 1].prev.next = cutEnd;
                cutPoints[i].next = cutPoints[i + 1];

                // HasPolygonCutPointInList walks every recorded ring, so each distinct ring is
                // stored once even when several pairs touch it.
                if (!HasPolygonCutPointInList(cutStart, ref startNodes))
                {
                    startNodes.Add(cutStart);
                }

                if (!HasPolygonCutPointInList(cutPoints[i], ref startNodes))
                {
                    startNodes.Add(cutPoints[i]);
                }
            }

            polygons = new List<PolygonPointSet>(4);
            for (int i = 0; i < startNodes.Count; ++i)
            {
                head = startNodes[i];
                PolygonCutPoint iter = head;

                PolygonPointSet singlePoly = new PolygonPointSet();
                singlePoly.Points = new List<Vector2>(16);
                do
                {
                    // Crossing nodes and their copies have y of exactly 0 in the cut frame, so
                    // Side comes from the first original vertex that is truly off the line.
                    if (singlePoly.Side == 0)
                    {
                        if (iter.invPos.y > 0)
                        {
                            singlePoly.Side = 1;
                        }
                        else if (iter.invPos.y < 0)
                        {
                            singlePoly.Side = -1;
                        }
                    }
                    singlePoly.Points.Add(iter.pos);
                    iter = iter.next;
                } while (iter != head);

                polygons.Add(singlePoly);
            }
        }
        else
        {
            return false;
        }
        return polygons.Count > 0;
    }
    /// <summary>
    /// Follows only next links from each stored head; the cost grows with the number of heads times
    /// the ring lengths.
    /// </summary>
    private static bool HasPolygonCutPointInList(PolygonCutPoint point, ref List<PolygonCutPoint> list)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            PolygonCutPoint head = list[i];
            PolygonCutPoint iter = head;
            do
            {
                if (point == iter)
                {
                    return true;
                }

                iter = iter.next;
            } while (iter != head);
        }
        return false;
    }
    #endregion

    #region Polygon2Triangles2D

    /// <summary>
    /// Node of the circular doubly linked ring of vertex indices used by triangulation.
    /// </summary>
    protected class PtIndex
    {
        public int index;
        public PtIndex next;
        public PtIndex prev;
    }
    /// <summary>
    /// Counts the ring. Three nodes are written out as one triangle in the ring's own winding.
    /// Otherwise the leftmost vertex and its two neighbours form a candidate ear, and any other
    /// vertex inside that triangle blocks it. Each call appends to triangles at trianglesIndex and
    /// recurses until only triangles remain.
    /// </summary>
    protected static void SplitPolygon2Triangles2D(PtIndex node, Vector2[] points, ref int[] triangles, ref int trianglesIndex)
    {
        PtIndex start = node;
        int num = 0;
        do
        {
            ++num;
            node = node.next;
        } while (node != start);

        if (num == 3)
        {
            triangles[trianglesIndex++] = start.index;
            triangles[trianglesIndex++] = start.next.index;
            triangles[trianglesIndex++] = start.prev.index;
        }
        else
        {
            PtIndex minXNode = null;
            float minX = float.MaxValue;
            node = start;
            do
            {
                if (points[node.index].x < minX)
                {
                    minX = points[node.index].x;
                    minXNode = node;
                }
                node = node.next;
            } while (node != start);

            Vector2[] triangle = new Vector2[3];
            triangle[0] = points[minXNode.index];
            triangle[1] = points[minXNode.next.index];
            triangle[2] = points[minXNode.prev.index];

            PtIndex closestNode = null;
            float closestDist = float.MaxValue;
            // node is back at start after the previous loop, so this walk covers the ring once.
            do
            {
                if (node != minXNode && node != minXNode.prev && node != minXNode.next && IsPointInPoly2D(points[node.index], triangle))
                {
                    float dist = Mathf.Abs(Vector3.Cross(triangle[1] - triangle[2], points[node.index] - triangle[0]).z);
                    if (dist < closestDist)
                    {
                        closestNode = node;
                        closestDist = dist;
                    }
                }
                node = node.next;
            } while (node != start);

            PtIndex node1 = new PtIndex();
            PtIndex node2 = new PtIndex();
            // With a blocking vertex, the one nearest the line through the leftmost vertex parallel
            // to the neighbours' chord forms a diagonal.
            // Copies of both ends let the ring split into two rings that share that diagonal.
            // Their sizes add up to num + 2, so the total triangle count stays num - 2.
            if (closestNode != null)
            {
                node1.index = minXNode.index;
                node1.next = minXNode.next;
                node1.prev = node2;
                node1.next.prev = node1;

                node2.next = node1;
                node2.index = closestNode.index;
                node2.prev = closestNode.prev;
                node2.prev.next = node2;

                minXNode.next = closestNode;
                closestNode.prev = minXNode;

                SplitPolygon2Triangles2D(node1, points, ref triangles, ref trianglesIndex);
                SplitPolygon2Triangles2D(minXNode, points, ref triangles, ref trianglesIndex);
            }
            else
            {
                // Without a blocker, the ear is clipped: copies of the two neighbours are linked
                // to each other around the leftmost vertex, leaving a ring of num - 1 nodes.
                node1.index = minXNode.prev.index;
                node1.prev = minXNode.prev.prev;
                node1.next = node2;
                node1.prev.next = node1;

                node2.prev = node1;
                node2.index = minXNode.next.index;
                node2.next = minXNode.next.next;
                node2.next.prev = node2;

                triangles[trianglesIndex++] = minXNode.index;
                triangles[trianglesIndex++] = minXNode.next.index;
                triangles[trianglesIndex++] = minXNode.prev.index;

                SplitPolygon2Triangles2D(node1, points, ref triangles, ref trianglesIndex);
            }
        }
    }

    /// <summary>
    /// Drops z. Null or short input leaves points2D null, which the Vector2 overload rejects with
    /// false.
    /// </summary>
    public static bool Polygon2Triangles2D(Vector3[] points, out int[] triangles)
    {
        Vector2[] points2D = null;
        if (points != null && points.Length >= 3)
        {
            points2D = new Vector2[points.Length];
            for (int i = 0; i < points2D.Length; ++i)
            {
                points2D[i] = points[i];
            }
        }
        return Polygon2Triangles2D(points2D, out triangles);
    }

    public static bool Polygon2Triangles2D(Vector2[] points, out int[] triangles)
    {
        triangles = null;
        if (points == null || points.Length < 3)
        {
            return false;
        }

        PtIndex head = new PtIndex();
        head.index = 0;
        PtIndex cur = head;
        PtIndex next = null;
        for (int i = 1; i < points.Length; ++i)
        {
            next = new PtIndex();
            next.index = i;

            next.prev = cur;
            next.prev.next = next;

            cur = next;
        }
        if (next != null)
        {
            next.next = head;
            head.prev = next;
        }

        int index = 0;
        // A simple polygon of n vertices yields n - 2 triangles: 5 points give 9 indices.
        triangles = new int[(points.Length - 2) * 3];
        SplitPolygon2Triangles2D(head, points, ref triangles, ref index);
        return true;
    }
    #endregion
}
