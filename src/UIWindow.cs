using UnityEngine;

/// <summary>
/// A window's script. UISystem calls OnLoad when it opens the window and OnRefresh when the
/// window is on top again. A prefab with a bare UIWindow is a window with no script of its own.
/// </summary>
public class UIWindow : MonoBehaviour
{
    protected virtual void OnLoad(UISystem.Navigation op)
    {
    }

    protected virtual void OnRefresh(UISystem.Navigation op)
    {
    }
}
