// A plain stand-in for Unity's engine, not the engine: what is drawn, with no renderer behind it.
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A named blank placeholder: no art is in the project.
    /// </summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9;

        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color = Color.black;
    }
}
