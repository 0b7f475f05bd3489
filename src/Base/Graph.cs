using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ClearingGraphAutomaton.Base
{
    /// <summary>
    /// A grid of nodes, each joined by edges to its neighbours: the four beside it in a Normal
    /// graph, the eight around it in a Diagonal one. A place whose node was cleared is empty.
    /// </summary>
    class Graph
    {
        // Steps to the neighbours, clockwise from up: up, up-right, right, down-right, down,
        // down-left, left, up-left. A Normal graph takes every second one.
        static readonly int[] rowSteps = { -1, -1, 0, 1, 1, 1, 0, -1 };
        static readonly int[] colSteps = { 0, 1, 1, 1, 0, -1, -1, -1 };

        readonly Node[,] nodes;

        public Graph(int rows, int columns, GraphType type)
        {
            this.nodes = new Node[rows, columns];
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < columns; col++)
                {
                    this.nodes[row, col] = new Node(row, col);
                }
            }

            int stepIncrement = type == GraphType.Normal ? 2 : 1;
            foreach (Node node in this.nodes)
            {
                for (int i = 0; i < rowSteps.Length; i += stepIncrement)
                {
                    int row = node.Row + rowSteps[i];
                    int col = node.Col + colSteps[i];
                    if (row >= 0 && row < rows && col >= 0 && col < columns)
                    {
                        node.Edges.Add(new Edge(this.nodes[row, col]));
                    }
                }
            }
        }

        public int Rows
        {
            get { return this.nodes.GetLength(0); }
        }

        public int Columns
        {
            get { return this.nodes.GetLength(1); }
        }

        public Node this[int row, int col]
        {
            get { return this.nodes[row, col]; }
        }

        public enum GraphType
        {
            Normal,
            Diagonal
        }

        public class Node
        {
            public Node(int row, int col)
            {
                this.Row = row;
                this.Col = col;
                this.Edges = new List<Edge>();
            }

            public int Row { get; }

            public int Col { get; }

            /// <summary>
            /// -1 for the border, 0 for white and 1 for black.
            /// </summary>
            public int Color { get; set; }

            public List<Edge> Edges { get; }
        }

        public class Edge
        {
            public Edge(Node toNode)
            {
                this.ToNode = toNode;
            }

            public Node ToNode { get; }
        }

        /// <summary>
        /// The selected nodes (the body) and the nodes within MaxContextDepth edges of them (the
        /// context). NodeDepths holds 0 at the body, the depth at the context and -1 elsewhere.
        /// </summary>
        public class Selection
        {
            readonly Graph graph;
            readonly List<Node> body = new List<Node>();

            public Selection(Graph graph, int row, int col, int maxDepth, int maxDistance)
                : this(graph, row, col, row, col, maxDepth, maxDistance)
            {
            }

            public Selection(Graph graph, int minRow, int minCol, int maxRow, int maxCol, int maxDepth, int maxDistance)
            {
                this.graph = graph;
                for (int row = minRow; row <= maxRow; row++)
                {
                    for (int col = minCol; col <= maxCol; col++)
                    {
                        if (graph[row, col] != null)
                        {
                            this.body.Add(graph[row, col]);
                        }
                    }
                }
                this.MaxContextDepth = maxDepth;
                this.MaxContextDistance = maxDistance;
                this.NodeDepths = this.GetNodeDepths();
            }

            public int MaxContextDepth { get; private set; }

            public int MaxContextDistance { get; private set; }

            public int[,] NodeDepths { get; private set; }

            /// <summary>
            /// False for an empty body, and once a body node has been cleared from the graph.
            /// </summary>
            public bool IsValid
            {
                get { return this.body.Count > 0 && this.body.TrueForAll(node => this.graph[node.Row, node.Col] == node); }
            }

            /// <summary>
            /// Returns true when the new depth changes NodeDepths, so that the caller repaints.
            /// </summary>
            public bool ResizeContext(int depth, int distance)
            {
                int[,] oldDepths = this.NodeDepths;
                this.MaxContextDepth = depth;
                this.MaxContextDistance = distance;
                this.NodeDepths = this.GetNodeDepths();
                return !this.NodeDepths.Cast<int>().SequenceEqual(oldDepths.Cast<int>());
            }

            public string GetSelectionBodyString()
            {
                return this.GetSelectionBodyString(0);
            }

            /// <summary>
            /// Draws the nodes of depth 0..depth as a block of characters, one line a row of their
            /// bounding box, with a space at every other place.
            /// </summary>
            public string GetSelectionBodyString(int depth)
            {
                int minRow = int.MaxValue, minCol = int.MaxValue, maxRow = -1, maxCol = -1;
                for (int row = 0; row < this.graph.Rows; row++)
                {
                    for (int col = 0; col < this.graph.Columns; col++)
                    {
                        if (this.HasDepth(row, col, 0, depth))
                        {
                            minRow = Math.Min(minRow, row);
                            minCol = Math.Min(minCol, col);
                            maxRow = Math.Max(maxRow, row);
                            maxCol = Math.Max(maxCol, col);
                        }
                    }
                }

                List<string> lines = new List<string>();
                for (int row = minRow; row <= maxRow; row++)
                {
                    StringBuilder line = new StringBuilder();
                    for (int col = minCol; col <= maxCol; col++)
                    {
                        line.Append(this.HasDepth(row, col, 0, depth) ? GetColorCharacter(this.graph[row, col]) : ' ');
                    }
                    lines.Add(line.ToString());
                }
                return string.Join(Environment.NewLine, lines);
            }

            /// <summary>
            /// Writes the context nodes of depth 1..depth as walks, one a line, each node once.
            /// Every walk starts at the first unwritten context node in row-major order.
            /// </summary>
            public string GetSelectionContextString(int depth, int distance, bool depthWalk)
            {
                bool[,] written = new bool[this.graph.Rows, this.graph.Columns];
                List<string> walks = new List<string>();
                for (int row = 0; row < this.graph.Rows; row++)
                {
                    for (int col = 0; col < this.graph.Columns; col++)
                    {
                        if (this.HasDepth(row, col, 1, depth) && !written[row, col])
                        {
                            walks.Add(this.Walk(this.graph[row, col], depth, distance, depthWalk, written));
                        }
                    }
                }
                return string.Join(Environment.NewLine, walks);
            }

            /// <summary>
            /// Clears the body from the graph: its places become empty and the edges that led to
            /// its nodes are removed. The selection is then no longer valid.
            /// </summary>
            public void ClearSelection()
            {
                foreach (Node node in this.body)
                {
                    this.graph.nodes[node.Row, node.Col] = null;
                    foreach (Edge edge in node.Edges)
                    {
                        edge.ToNode.Edges.RemoveAll(backEdge => backEdge.ToNode == node);
                    }
                }
            }

            /// <summary>
            /// Breadth first from the body along the edges, up to MaxContextDepth.
            /// </summary>
            int[,] GetNodeDepths()
            {
                int[,] depths = new int[this.graph.Rows, this.graph.Columns];
                for (int row = 0; row < this.graph.Rows; row++)
                {
                    for (int col = 0; col < this.graph.Columns; col++)
                    {
                        depths[row, col] = -1;
                    }
                }

                Queue<Node> queue = new Queue<Node>(this.body);
                foreach (Node node in this.body)
                {
                    depths[node.Row, node.Col] = 0;
                }
                while (queue.Count > 0)
                {
                    Node node = queue.Dequeue();
                    int depth = depths[node.Row, node.Col] + 1;
                    if (depth <= this.MaxContextDepth)
                    {
                        foreach (Edge edge in node.Edges)
                        {
                            if (depths[edge.ToNode.Row, edge.ToNode.Col] < 0)
                            {
                                depths[edge.ToNode.Row, edge.ToNode.Col] = depth;
                                queue.Enqueue(edge.ToNode);
                            }
                        }
                    }
                }
                return depths;
            }

            /// <summary>
            /// Walks from start over unwritten context nodes. At a dead end the walker steps back
            /// along its way, at most distance steps, and goes on from the first node there that
            /// leads on; where none does, the walk ends.
            /// </summary>
            string Walk(Node start, int depth, int distance, bool depthWalk, bool[,] written)
            {
                StringBuilder walk = new StringBuilder();
                List<Node> way = new List<Node>();
                Node next = start;
                while (next != null)
                {
                    written[next.Row, next.Col] = true;
                    walk.Append(GetColorCharacter(next));
                    way.Add(next);
                    next = this.GetNextContextNode(next, depth, depthWalk, written);
                    for (int steps = 0; next == null && steps < distance && way.Count > 1; steps++)
                    {
                        way.RemoveAt(way.Count - 1);
                        next = this.GetNextContextNode(way[way.Count - 1], depth, depthWalk, written);
                    }
                }
                return walk.ToString();
            }

            /// <summary>
            /// The first unwritten context node in edge order, or for a depth walk the deepest
            /// one, the first in edge order on a tie. Null where there is none.
            /// </summary>
            Node GetNextContextNode(Node node, int depth, bool depthWalk, bool[,] written)
            {
                Node next = null;
                foreach (Edge edge in node.Edges)
                {
                    Node toNode = edge.ToNode;
                    if (this.HasDepth(toNode.Row, toNode.Col, 1, depth) && !written[toNode.Row, toNode.Col])
                    {
                        if (!depthWalk)
                        {
                            return toNode;
                        }
                        if (next == null || this.NodeDepths[toNode.Row, toNode.Col] > this.NodeDepths[next.Row, next.Col])
                        {
                            next = toNode;
                        }
                    }
                }
                return next;
            }

            bool HasDepth(int row, int col, int minDepth, int maxDepth)
            {
                return this.NodeDepths[row, col] >= minDepth && this.NodeDepths[row, col] <= maxDepth;
            }

            static char GetColorCharacter(Node node)
            {
                // Colours -1, 0 and 1 are written as '#', '0' and '1'.
                return "#01"[node.Color + 1];
            }
        }
    }
}
