/*
 * Checks Misc's 2D polygon helpers on a 2×2 square and a concave arrowhead: area, point
 * containment, cutting along a line with an optional strip width and minimum piece area, and
 * triangulation. Every cut is verified through the pieces' areas and sides rather than their exact
 * vertex lists, so vertex order and count may vary.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GeometryTests : StandInTest
{
    static readonly Vector2[] Square = { new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 2), new Vector2(0, 2) };

    [Fact]
    public void TheSquaresAreaAndWhatLiesInsideIt()
    {
        // The full square has area 4, its first three corners form a right triangle of area 2, and
        // two points enclose nothing, so 0.
        Assert.Equal(4f, Misc.CalcPolygonArea2D(Square), 4);
        Assert.Equal(2f, Misc.CalcPolygonArea2D(Square.Take(3).ToArray()), 4);
        Assert.Equal(0f, Misc.CalcPolygonArea2D(Square.Take(2).ToArray()));
        Assert.True(Misc.IsPointInPoly2D(new Vector2(1, 1), Square));
        Assert.False(Misc.IsPointInPoly2D(new Vector2(3, 1), Square));
    }

    [Fact]
    public void ALineAcrossTheSquareCutsItIntoALeftAndARightPieceWhoseAreasAddUp()
    {
        List<Misc.PolygonPointSet> pieces;
        // The vertical line x=0.5 crosses the whole square. The left piece (Side 1) is 0.5×2=1 and
        // the right piece (Side -1) is 1.5×2=3, each bounded by the line within 1e-4.
        Assert.True(Misc.CutPolygon2D(new Vector2(0.5f, -1), new Vector2(0.5f, 3), Square, out pieces));

        Assert.Equal(2, pieces.Count);
        Misc.PolygonPointSet left = pieces.Single(p => p.Side == 1), right = pieces.Single(p => p.Side == -1);
        Assert.All(left.Points, p => Assert.True(p.x <= 0.5f + 1e-4f));
        Assert.All(right.Points, p => Assert.True(p.x >= 0.5f - 1e-4f));
        Assert.Equal(1f, Misc.CalcPolygonArea2D(left.Points.ToArray()), 3);
        Assert.Equal(3f, Misc.CalcPolygonArea2D(right.Points.ToArray()), 3);
    }

    [Fact]
    public void ALineThatMissesOrOnlyEntersTheSquareCutsNothing()
    {
        List<Misc.PolygonPointSet> pieces;
        // The line x=5 misses, so the result is false and pieces stays null. A segment rising from
        // the centre (1,1) crosses only one edge, and a two-point polygon has no inside, so both
        // fail too.
        Assert.False(Misc.CutPolygon2D(new Vector2(5, -1), new Vector2(5, 3), Square, out pieces));
        Assert.Null(pieces);
        Assert.False(Misc.CutPolygon2D(new Vector2(1, 1), new Vector2(1, 3), Square, out pieces));
        Assert.False(Misc.CutPolygon2D(new Vector2(1, -1), new Vector2(1, 3), Square.Take(2).ToArray(), out pieces));
    }

    [Fact]
    public void AWideCutDropsTheStripAndThePiecesNotOverMinArea()
    {
        List<Misc.PolygonPointSet> pieces;
        // The sums imply a 0.2 strip taken 0.1 each side of x=0.5: left 0.4×2=0.8, right
        // 1.4×2=2.8. With a minimum area of 1, the 0.8 piece is dropped and only the Side -1 piece
        // remains.
        Assert.True(Misc.CutPolygon2D(new Vector2(0.5f, -1), new Vector2(0.5f, 3), 0.2f, 0f, Square, out pieces));
        Assert.Equal(2, pieces.Count);
        Assert.Equal(0.8f + 2.8f, pieces.Sum(p => Misc.CalcPolygonArea2D(p.Points.ToArray())), 3);

        Assert.True(Misc.CutPolygon2D(new Vector2(0.5f, -1), new Vector2(0.5f, 3), 0.2f, 1f, Square, out pieces));
        Misc.PolygonPointSet kept = Assert.Single(pieces);
        Assert.Equal(-1, kept.Side);
        Assert.Equal(2.8f, Misc.CalcPolygonArea2D(kept.Points.ToArray()), 3);
    }

    [Fact]
    public void AConcavePolygonIsCoveredByNMinusTwoTrianglesOfTheSameArea()
    {
        // An arrowhead whose notch vertex (2,0) lies inside the first candidate ear.
        Vector2[] poly = { new Vector2(0, 0), new Vector2(4, -2), new Vector2(2, 0), new Vector2(4, 2), new Vector2(1, 3) };
        int[] triangles;
        // Five vertices give 3 triangles, 9 indices. Their areas must add to the polygon's 9,
        // which is (0+4+4+10+0)/2 by the shoelace sum, and two points yield false.
        Assert.True(Misc.Polygon2Triangles2D(poly, out triangles));

        Assert.Equal((poly.Length - 2) * 3, triangles.Length);
        float area = 0;
        for (int i = 0; i < triangles.Length; i += 3)
            area += Misc.CalcTriangleArea2D(poly[triangles[i]], poly[triangles[i + 1]], poly[triangles[i + 2]]);
        Assert.Equal(9f, area, 3);
        Assert.Equal(9f, Misc.CalcPolygonArea2D(poly), 3);
        Assert.False(Misc.Polygon2Triangles2D(poly.Take(2).ToArray(), out triangles));
    }
}
