// A plain stand-in for Unity's UI slider.
namespace UnityEngine.UI;

public class Slider : Component {
    public float value;
}
