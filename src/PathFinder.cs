using System.Collections.Generic;

namespace DC
{
    // A cell of the world; Z is kept for the callers' form and is always 0.
    public struct Point3D
    {
        public int X { get; private set; }
        public int Y { get; private set; }
        public int Z { get; private set; }

        public Point3D(int x, int y, int z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    // One step of a path: next is the following step, null at the end.
    public class SearchNode
    {
        public Point3D position;
        public SearchNode next;

        public SearchNode(Point3D position, SearchNode next)
        {
            this.position = position;
            this.next = next;
        }
    }

    // The grid the hero walks on: every cell starts free; outside it nothing is free.
    public class World
    {
        private readonly bool[,] blocked;

        public int Width { get { return blocked.GetLength(0); } }
        public int Height { get { return blocked.GetLength(1); } }

        public World(int width, int height)
        {
            blocked = new bool[width, height];
        }

        public void MarkPosition(Point3D p, bool isBlocked)
        {
            if (Inside(p))
                blocked[p.X, p.Y] = isBlocked;
        }

        public bool PositionIsFree(Point3D p)
        {
            return Inside(p) && !blocked[p.X, p.Y];
        }

        private bool Inside(Point3D p)
        {
            return p.X >= 0 && p.Y >= 0 && p.X < Width && p.Y < Height;
        }
    }

    public static class PathFinder
    {
        private static readonly int[] dx = { 1, -1, 0, 0 };
        private static readonly int[] dy = { 0, 0, 1, -1 };

        // Breadth-first search from the end, so the end itself may be blocked (a tile to strike).
        // Returns the chain start -> end in orthogonal steps through free cells, or null.
        public static SearchNode FindPath(World world, Point3D start, Point3D end)
        {
            SearchNode[,] seen = new SearchNode[world.Width, world.Height];
            Queue<SearchNode> open = new Queue<SearchNode>();
            SearchNode goal = new SearchNode(end, null);
            open.Enqueue(goal);
            seen[end.X, end.Y] = goal;
            while (open.Count > 0)
            {
                SearchNode node = open.Dequeue();
                for (int i = 0; i < 4; i++)
                {
                    Point3D p = new Point3D(node.position.X + dx[i], node.position.Y + dy[i], 0);
                    bool isStart = p.X == start.X && p.Y == start.Y;
                    if (!isStart && !world.PositionIsFree(p))
                        continue;
                    if (seen[p.X, p.Y] != null)
                        continue;
                    SearchNode step = new SearchNode(p, node);
                    if (isStart)
                        return step;
                    seen[p.X, p.Y] = step;
                    open.Enqueue(step);
                }
            }
            return null;
        }
    }
}
