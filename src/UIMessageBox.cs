using UnityEngine;

/// <summary>
/// Carried by every message-box prefab; UISystem.CreateMessageBox hands it to its caller.
/// </summary>
public class UIMessageBox : MonoBehaviour
{
}
