// Stand-in for Unity's TextMesh: keeps its text.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		string textValue = string.Empty;

		public string text { get { return textValue; } set { textValue = value; } }
	}
}
