// Stand-in for Unity's immediate-mode GUILayout: draws nothing, records what OnGUI drew (Drawn) and takes
// text (Fill) and button presses (Press) fed by the start for the next OnGUI.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }

    public static class GUILayout
    {
        public static readonly List<string> Drawn = new List<string>();
        static readonly Dictionary<int, string> fills = new Dictionary<int, string>();
        static readonly List<string> presses = new List<string>();
        static int fieldIndex;

        public static void Fill(int textFieldIndex, string text) { fills[textFieldIndex] = text; }
        public static void Press(string buttonText) { presses.Add(buttonText); }

        /// <summary>
        /// Width and Height give an option that holds no size, Label, Button and TextArea ignore
        /// their options, and BeginHorizontal and EndHorizontal group nothing; in Unity options set
        /// control sizes and the group lays controls side by side.
        /// </summary>
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static void Label(string text, params GUILayoutOption[] options) { Drawn.Add(text); }
        public static bool Button(string text, params GUILayoutOption[] options)
        {
            Drawn.Add(text);
            return presses.Remove(text);
        }
        public static string TextField(string text) { return Field(text); }
        public static string TextArea(string text, params GUILayoutOption[] options) { return Field(text); }

        static string Field(string text)
        {
            if (fills.TryGetValue(fieldIndex, out string filled)) { fills.Remove(fieldIndex); text = filled; }
            fieldIndex++;
            Drawn.Add(text);
            return text;
        }

        internal static void BeginFrame() { Drawn.Clear(); fieldIndex = 0; }
        internal static void Reset() { BeginFrame(); fills.Clear(); presses.Clear(); }
    }
}
