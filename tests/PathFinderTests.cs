/*
 * Checks PathFinder.FindPath on a small grid world. GridWorld builds a 9x26 World with its border
 * and the given cells blocked. FindPath runs from a start cell to a target cell, and Steps follows
 * the returned SearchNode chain through next into a list of (x, y) cells, beginning at the start.
 * The cases are a detour around one blocked cell, a blocked target entered from a free neighbour,
 * and a walled-in target that yields null.
 */
using System.Collections.Generic;
using DC;
using Xunit;

public class PathFinderTests
{
    // A 9x26 world marked as the dig grid marks it: the border blocked, the given cells blocked.
    private static World GridWorld(params (int x, int y)[] blocked)
    {
        World world = new World(9, 26);
        for (int x = 0; x < 9; x++)
            for (int y = 0; y < 26; y++)
                world.MarkPosition(new Point3D(x, y, 0), x == 0 || y == 0 || x == 8 || y == 25);
        foreach ((int x, int y) in blocked)
            world.MarkPosition(new Point3D(x, y, 0), true);
        return world;
    }

    private static List<(int, int)> Steps(SearchNode node)
    {
        List<(int, int)> steps = new List<(int, int)>();
        for (; node != null; node = node.next)
            steps.Add((node.position.X, node.position.Y));
        return steps;
    }

    [Fact]
    public void PathGoesAroundABlockedCellInOrthogonalSteps()
    {
        World world = GridWorld((4, 2));
        // The straight line from (4,1) to (4,3) runs through the blocked (4,2), so the path has to
        // leave column 4.
        List<(int x, int y)> path = Steps(PathFinder.FindPath(world, new Point3D(4, 1, 0), new Point3D(4, 3, 0)));

        Assert.Equal((4, 1), path[0]);
        Assert.Equal((4, 3), path[^1]);
        // The shortest detour has five cells, for example (4,1),(3,1),(3,2),(3,3),(4,3), or its
        // mirror through column 5, which makes four unit steps.
        Assert.Equal(5, path.Count);
        for (int i = 1; i < path.Count; i++)
            Assert.Equal(1, System.Math.Abs(path[i].x - path[i - 1].x) + System.Math.Abs(path[i].y - path[i - 1].y));
        Assert.DoesNotContain((4, 2), path);
    }

    [Fact]
    public void BlockedTargetIsReachedFromBesideIt()
    {
        World world = GridWorld((6, 1), (5, 2), (6, 2));
        List<(int x, int y)> path = Steps(PathFinder.FindPath(world, new Point3D(4, 1, 0), new Point3D(6, 2, 0)));

        // The target (6,2) is blocked yet still ends the path, and (6,1) and (5,2) close the short
        // ways in, so the route runs down column 4 and along row 3 to enter the target from (6,3).
        Assert.Equal(new List<(int, int)> { (4, 1), (4, 2), (4, 3), (5, 3), (6, 3), (6, 2) }, path);
    }

    [Fact]
    public void WalledInTargetHasNoPath()
    {
        World world = GridWorld((3, 4), (5, 4), (4, 3), (4, 5), (4, 4));
        // (4,4) and all four of its neighbours are blocked, so no free cell touches it and no path
        // exists.
        Assert.Null(PathFinder.FindPath(world, new Point3D(4, 1, 0), new Point3D(4, 4, 0)));
        // A position outside the 9x26 grid reports as not free.
        Assert.False(world.PositionIsFree(new Point3D(-1, 30, 0)));
    }
}
