// Stand-in for the engine's UI: a button's label.
namespace UnityEngine.UI;

public class Text : Component { public string text; }
