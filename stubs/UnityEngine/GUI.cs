// Stand-in for the Unity engine, written from what these scripts call: nothing is drawn; each
// texture and button of the frame is recorded with its place on the screen for the start to print.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public sealed class GUISkin : Object
    {
    }

    // Only the turn about a pivot that RotateAroundPivot sets.
    public struct Matrix4x4
    {
        internal float angle;
        internal Vector2 pivot;
    }

    // What one frame's OnGUI drew: a texture's name or a button's quoted text, where, and turned by
    // how much about which point.
    public struct Drawn
    {
        public string kind, label;
        public Rect rect;
        public float turned;
        public Vector2 pivot;
    }

    public static class GUI
    {
        static readonly Stack<Rect> groups = new Stack<Rect>();
        static Vector2 offset;

        public static GUISkin skin;
        public static Matrix4x4 matrix;

        public static void BeginGroup(Rect position)
        {
            groups.Push(position);
            offset = new Vector2(offset.x + position.x, offset.y + position.y);
        }

        public static void EndGroup()
        {
            Rect position = groups.Pop();
            offset = new Vector2(offset.x - position.x, offset.y - position.y);
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            Record("texture", image.name, position);
        }

        // True in the frame whose click falls inside it.
        public static bool Button(Rect position, string text)
        {
            Rect r = Record("button", "\"" + text + "\"", position);
            if (Engine.click == null) return false;
            Vector2 c = Engine.click.Value;
            return c.x >= r.x && c.x < r.x + r.width && c.y >= r.y && c.y < r.y + r.height;
        }

        static Rect Record(string kind, string label, Rect position)
        {
            var r = new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
            Engine.drawn.Add(new Drawn { kind = kind, label = label, rect = r, turned = matrix.angle, pivot = matrix.pivot });
            return r;
        }
    }

    public static class GUIUtility
    {
        // Turns what is drawn until GUI.matrix is set back.
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            GUI.matrix = new Matrix4x4 { angle = GUI.matrix.angle + angle, pivot = pivotPoint };
        }
    }
}
