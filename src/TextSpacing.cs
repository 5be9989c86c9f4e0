//线类
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Vertex range of one text line in the triangle stream, where each character takes six vertices;
/// start 0 and length 4 give the range 0 to 23 with 24 vertices.
/// </summary>
public class Line {
    private readonly int _startVertexIndex;
    private readonly int _endVertexIndex;
    private readonly int _vertexCount;

    public Line(int startVertexIndex, int length) {
        _startVertexIndex = startVertexIndex;
        _endVertexIndex = (length * 6) - 1 + startVertexIndex;
        _vertexCount = length * 6;
    }
    public int StartVertexIndex {
        get { return _startVertexIndex; }
    }
    public int EndVertexIndex {
        get { return _endVertexIndex; }
    }
    public int VertexCount {
        get { return _vertexCount; }
    }
}

[AddComponentMenu("UI/Effects/TextSpacing")]
public class TextSpacing : BaseMeshEffect {
    public float _textSpacing = 1;

    /// <summary>
    /// Widens letter spacing by moving each character right by _textSpacing for every earlier
    /// character on its line. It then shifts centre- and right-aligned lines back so their
    /// alignment still holds, and leaves left-aligned lines as moved.
    /// </summary>
    public override void ModifyMesh(VertexHelper vh) {
        if (!IsActive() || vh.currentVertCount == 0) {
            return;
        }
        Text text = GetComponent<Text>();
        if (text == null) {
            Debug.LogError("Missing Text component");
            return;
        }

        List<UIVertex> vertexList = new List<UIVertex>();
        vh.GetUIVertexStream(vertexList);


        // Lines come from the raw text split on newlines, so the ranges assume the mesh holds one
        // quad per character in the same order.
        string[] lineArray = text.text.Split('\n');
        Line[] lineList = new Line[lineArray.Length];

        //计算文字的方向和顶点索引
        for (int i = 0; i < lineList.Length; i++) {
            // Every line but the last counts one extra character for its newline. A single line
            // takes the first branch, and any indices past the end of the stream are skipped by
            // the bounds check below.
            if (i == 0) {
                lineList[i] = new Line(0, lineArray[i].Length + 1);
            } else if (i > 0 && i < lineList.Length - 1) {
                lineList[i] = new Line(lineList[i - 1].EndVertexIndex + 1, lineArray[i].Length + 1);
            } else {
                lineList[i] = new Line(lineList[i - 1].EndVertexIndex + 1, lineArray[i].Length);
            }
        }
        for (int lineIndex = 0; lineIndex < lineList.Length; lineIndex++) {
            //线段的第一个字符的左高角坐标
            Vector3 originalLeftTopPos = Vector3.zero;
            //线段的第一个字符的左低角坐标
            Vector3 originalLeftDownPos = Vector3.zero;
            //线段的最后一个字符的右高角坐标
            Vector3 originalRightTopPos = Vector3.zero;
            //线段的最后一个字符的右低角坐标
            Vector3 originalRightDownPos = Vector3.zero;

            for (int vertexIndex = lineList[lineIndex].StartVertexIndex; vertexIndex <= lineList[lineIndex].EndVertexIndex; vertexIndex++) {
                if (vertexIndex >= 0 && vertexIndex < vertexList.Count) {
                    UIVertex vertex = vertexList[vertexIndex];
                    // Vector3.zero stands for unset, so the first vertex not at the origin is
                    // taken. The Top values are read before the shift and the Down values after
                    // it.
                    if (originalLeftTopPos == Vector3.zero) {
                        originalLeftTopPos = new Vector3(vertex.position.x, vertex.position.y, vertex.position.z);
                    }
                    originalRightTopPos = new Vector3(vertex.position.x, vertex.position.y, vertex.position.z);
                    if (vertexIndex != 0) {
                        // Integer division gives the character's index in the line, so with
                        // spacing 2 the third character moves 4 units right; vertex 0 would move
                        // by 0 anyway.
                        vertex.position = vertex.position + new Vector3(_textSpacing * ((vertexIndex - lineList[lineIndex].StartVertexIndex) / 6), 0, 0);
                    }
                    if (originalLeftDownPos == Vector3.zero) {
                        originalLeftDownPos = new Vector3(vertex.position.x, vertex.position.y, vertex.position.z);
                    }
                    originalRightDownPos = new Vector3(vertex.position.x, vertex.position.y, vertex.position.z);
                    // Writing back to vertexList lets the alignment passes below start from the
                    // spaced positions.
                    vertexList[vertexIndex] = vertex;
                    // The stream lists each quad as two triangles, corners 0,1,2 then 2,3,0. Slots
                    // 0 to 2 and 4 of every six map to quad corners 0 to 3, and the repeated slots
                    // 3 and 5 are not written. Stream index 10 is slot 4 of quad 1 and goes to
                    // vertex 7.
                    if (vertexIndex % 6 <= 2) {
                        vh.SetUIVertex(vertex, vertexIndex / 6 * 4 + (vertexIndex % 6));
                    }
                    if (vertexIndex % 6 == 4) {
                        vh.SetUIVertex(vertex, vertexIndex / 6 * 4 + ((vertexIndex % 6) - 1));
                    }
                }
            }
            if ((text.alignment == TextAnchor.MiddleCenter) || (text.alignment == TextAnchor.UpperCenter) || (text.alignment == TextAnchor.LowerCenter)) {
                // The offset is half the line's growth: five characters with spacing 2 move the
                // last one by 8, so the line is shifted 4 units left.
                Vector3 currentLineCentreHorizontalPos = originalLeftTopPos + ((originalRightTopPos - originalLeftTopPos) / 2);
                Vector3 originalLineCentreHorizontalPos = originalLeftDownPos + ((originalRightDownPos - originalLeftDownPos) / 2);
                for (int vertexIndex = lineList[lineIndex].StartVertexIndex; vertexIndex <= lineList[lineIndex].EndVertexIndex; vertexIndex++) {
                    if (vertexIndex >= 0 && vertexIndex < vertexList.Count) {
                        UIVertex vertex = vertexList[vertexIndex];
                        vertex.position = vertex.position + currentLineCentreHorizontalPos - originalLineCentreHorizontalPos;
                        vertexList[vertexIndex] = vertex;
                        if (vertexIndex % 6 <= 2) {
                            vh.SetUIVertex(vertex, vertexIndex / 6 * 4 + (vertexIndex % 6));
                        }
                        if (vertexIndex % 6 == 4) {
                            vh.SetUIVertex(vertex, vertexIndex / 6 * 4 + ((vertexIndex % 6) - 1));
                        }
                    }
                }
            }
            if ((text.alignment == TextAnchor.MiddleRight) || (text.alignment == TextAnchor.UpperRight) || (text.alignment == TextAnchor.LowerRight)) {
                // Right alignment moves the whole line back by the last vertex's full shift, which
                // is 8 units left in the same example.
                Vector3 currentLineCentreHorizontalPos = originalRightTopPos;
                Vector3 originalLineCentreHorizontalPos = originalRightDownPos;
                for (int vertexIndex = lineList[lineIndex].StartVertexIndex; vertexIndex <= lineList[lineIndex].EndVertexIndex; vertexIndex++) {
                    if (vertexIndex >= 0 && vertexIndex < vertexList.Count) {
                        UIVertex vertex = vertexList[vertexIndex];
                        vertex.position = vertex.position + currentLineCentreHorizontalPos - originalLineCentreHorizontalPos;
                        vertexList[vertexIndex] = vertex;
                        if (vertexIndex % 6 <= 2) {
                            vh.SetUIVertex(vertex, vertexIndex / 6 * 4 + (vertexIndex % 6));
                        }
                        if (vertexIndex % 6 == 4) {
                            vh.SetUIVertex(vertex, vertexIndex / 6 * 4 + ((vertexIndex % 6) - 1));
                        }
                    }
                }
            }
        }
    }
}
