/*
 * Checks Graph on small grids: which neighbours each node is joined to and in what order, the text
 * forms of a selection's body and context, and how resizing and clearing a selection change the
 * graph. It also checks how Coordinates turns pixel positions into nodes and selections. Most
 * tests start from ExampleGraph, so the expected strings can be read off its three black nodes.
 */
using System;
using System.Drawing;
using System.Linq;
using ClearingGraphAutomaton.Base;
using Xunit;

namespace ClearingGraphAutomaton.Tests
{
    public class GraphTests
    {
        private static string EdgeTargets(Graph.Node node)
        {
            // Edges are listed in their stored order, so the assertions also check the clockwise
            // order.
            return string.Join(" ", node.Edges.Select(edge => edge.ToNode.Row + "," + edge.ToNode.Col));
        }

        private static string Lines(params string[] lines)
        {
            // Multi-line results are compared against lines joined with Environment.NewLine.
            return string.Join(Environment.NewLine, lines);
        }

        /// <summary>
        /// The worked example: a 6 x 6 Normal graph, black at (1,2), (2,3) and (3,1).
        /// </summary>
        private static Graph ExampleGraph()
        {
            Graph graph = new Graph(6, 6, Graph.GraphType.Normal);
            graph[1, 2].Color = 1;
            graph[2, 3].Color = 1;
            graph[3, 1].Color = 1;
            return graph;
        }

        [Fact]
        public void NormalGraphJoinsTheFourNeighboursClockwiseFromUp()
        {
            Graph graph = new Graph(3, 4, Graph.GraphType.Normal);

            Assert.Equal(3, graph.Rows);
            Assert.Equal(4, graph.Columns);
            // A corner node has only the neighbours that exist, so (0, 0) gets right and down but
            // not up or left.
            Assert.Equal("0,1 1,0", EdgeTargets(graph[0, 0]));
            Assert.Equal("0,1 1,2 2,1 1,0", EdgeTargets(graph[1, 1]));
        }

        [Fact]
        public void DiagonalGraphJoinsTheEightNeighboursClockwiseFromUp()
        {
            Graph graph = new Graph(3, 3, Graph.GraphType.Diagonal);

            Assert.Equal("0,1 1,1 1,0", EdgeTargets(graph[0, 0]));
            Assert.Equal("0,1 0,2 1,2 2,2 2,1 2,0 1,0 0,0", EdgeTargets(graph[1, 1]));
        }

        [Fact]
        public void SelectionStringsFollowTheWorkedExample()
        {
            Graph.Selection selection = new Graph.Selection(ExampleGraph(), 2, 2, 2, 3, 2, 0);

            Assert.True(selection.IsValid);
            Assert.Equal("01", selection.GetSelectionBodyString());
            // With depth 2 the rows show a diamond round the body (2, 2)-(2, 3). Node (0, 1) is
            // three steps away and prints as a space, and the 1s are (1, 2), (2, 3) and (3, 1).
            Assert.Equal(Lines("  00  ", " 0100 ", "000100", " 1000 ", "  00  "), selection.GetSelectionBodyString(2));
            Assert.Equal(Lines("000000", "01", "001000", "00"), selection.GetSelectionContextString(2, 0, false));
            Assert.Equal(Lines("000000", "01", "00100000"), selection.GetSelectionContextString(2, 0, true));
            Assert.Equal(Lines("000000000001001", "0"), selection.GetSelectionContextString(2, 1, false));
        }

        [Fact]
        public void ResizeContextTellsWhetherTheDepthsChanged()
        {
            Graph.Selection selection = new Graph.Selection(ExampleGraph(), 2, 2, 2, 3, 2, 0);

            // Shrinking to 1 changes depths and returns true: (0, 2), two steps from the body,
            // drops to -1, and (1, 2) is 1. The second call keeps the first argument at 1, leaves
            // the depths as they are and returns false.
            Assert.True(selection.ResizeContext(1, 0));
            Assert.Equal(-1, selection.NodeDepths[0, 2]);
            Assert.Equal(1, selection.NodeDepths[1, 2]);
            Assert.False(selection.ResizeContext(1, 1));
            Assert.Equal(1, selection.MaxContextDepth);
            Assert.Equal(1, selection.MaxContextDistance);
        }

        [Fact]
        public void ClearingTheBodyLeavesAHoleThatNewSelectionsWalkAround()
        {
            Graph graph = ExampleGraph();
            Graph.Selection selection = new Graph.Selection(graph, 2, 2, 2, 3, 2, 0);

            selection.ClearSelection();

            // Cleared body nodes become null and their neighbours lose the edges to them, so (1,
            // 2) keeps up, right and left.
            Assert.False(selection.IsValid);
            Assert.Null(graph[2, 2]);
            Assert.Null(graph[2, 3]);
            Assert.Equal("0,2 1,3 1,1", EdgeTargets(graph[1, 2]));
            Assert.Equal("1,1 3,1 2,0", EdgeTargets(graph[2, 1]));

            // From (2, 1) the path to (2, 4) must go round the hole through (1, 1), (1, 2), (1, 3)
            // and (1, 4), so its depth is 5 instead of 3, and the hole itself gets -1.
            Graph.Selection around = new Graph.Selection(graph, 2, 1, 5, 0);
            Assert.True(around.IsValid);
            Assert.Equal(-1, around.NodeDepths[2, 2]);
            Assert.Equal(5, around.NodeDepths[2, 4]);

            // A selection of empty places only has no body.
            Assert.False(new Graph.Selection(graph, 2, 2, 2, 3, 1, 0).IsValid);
            Assert.False(new Graph.Selection(graph, 2, 3, 1, 0).IsValid);
        }

        [Fact]
        public void CoordinatesSelectTheNodesUnderAClickAndInsideABox()
        {
            // In a 160-pixel square the 12 x 12 cells are 12 pixels wide from 8, so the node at
            // (row, col) has its centre at (14 + 12 col, 14 + 12 row).
            Coordinates coordinates = new Coordinates();
            Rectangle rect = new Rectangle(0, 0, 160, 160);
            Graph graph = new Graph(coordinates.Rows + 2, coordinates.Columns + 2, Graph.GraphType.Normal);
            graph[2, 4].Color = 1;

            // (50, 38) is exactly the centre of node (2, 3). (45, 33) lies in the same cell but 5
            // pixels off in each direction and selects no node.
            Graph.Node node = coordinates.GetNodeAtCursor(graph, new Point(50, 38), rect);
            Assert.Same(graph[2, 3], node);
            Assert.Null(coordinates.GetNodeAtCursor(graph, new Point(45, 33), rect));

            Graph.Selection click = new Graph.Selection(graph, node.Row, node.Col, 1, 0);
            Assert.Equal(Lines(" 0 ", "001", " 0 "), click.GetSelectionBodyString(1));

            // The box spans x 40 to 70 and y 30 to 45 and holds only the centres (50, 38) and (62,
            // 38), so nodes (2, 3) and (2, 4) with colours 0 and 1. The smaller box holds no
            // centre and gives null.
            Graph.Selection box = coordinates.GetSelectionInArea(graph, new Rectangle(40, 30, 30, 15), 1, 0, rect);
            Assert.Equal("01", box.GetSelectionBodyString());

            Assert.Null(coordinates.GetSelectionInArea(graph, new Rectangle(51, 39, 8, 8), 1, 0, rect));
        }
    }
}
