// Plain stand-ins, not the real packages: TextMesh Pro's text component, and one empty declaration
// for each namespace that the sources import and call nothing from.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }
}

namespace SuperScrollView
{
}

namespace UnityEngine.UI.ProceduralImage
{
}

namespace DescriptKit
{
}

namespace Hotfix_UI
{
}
