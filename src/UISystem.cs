/*
 * Keeps the open windows as a stack, newest last, each with the Navigation that was passed to its
 * OnLoad, and puts message boxes under one GameObject per layer. CreateWindow instantiates the
 * prefab, calls OnLoad and then the caller's callback. A window that set startLoading stays
 * inactive until its script calls OnLoadOK. Backward destroys a window and sends OnRefresh, with
 * that window's own Navigation, to the window then on top.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The window stack and the message-box layers above it.
/// </summary>
public class UISystem
{
    public static readonly UISystem Instance = new UISystem();

    public class Navigation
    {
        public bool startLoading;
    }

    readonly List<GameObject> m_windows = new List<GameObject>();
    readonly Dictionary<GameObject, Navigation> m_navigations = new Dictionary<GameObject, Navigation>();
    readonly Dictionary<UILayer.ZOrder, GameObject> m_layers = new Dictionary<UILayer.ZOrder, GameObject>();

    public void CreateWindow(string path, Action<GameObject> callback = null)
    {
        GameObject window = (GameObject)UnityEngine.Object.Instantiate(ResourceSystem.Load<GameObject>(path));
        Navigation op = new Navigation();
        m_windows.Add(window);
        m_navigations[window] = op;
        // The window is registered first because OnLoad may call OnLoadOK at once. OnLoadOK then
        // clears startLoading, so the next line leaves the window active.
        window.SendMessage("OnLoad", op);
        // A window whose OnLoad started loading stays hidden until OnLoadOK.
        window.SetActive(!op.startLoading);
        callback?.Invoke(window);
    }

    public void OnLoadOK(GameObject window)
    {
        m_navigations[window].startLoading = false;
        window.SetActive(true);
    }

    public void Backward(GameObject window)
    {
        UnityEngine.Object.Destroy(window);
        // Removal is by reference, so a window below the top can be closed too; OnRefresh still
        // goes to the last one.
        m_windows.Remove(window);
        m_navigations.Remove(window);
        if (m_windows.Count > 0)
        {
            GameObject top = m_windows[m_windows.Count - 1];
            top.SendMessage("OnRefresh", m_navigations[top]);
        }
    }

    public void CreateMessageBox(string path, Action<UIMessageBox> callback)
    {
        CreateMessageBox(path, UILayer.ZOrder.Layer_MessageBox, callback);
    }

    public void CreateMessageBox(string path, UILayer.ZOrder layer, Action<UIMessageBox> callback)
    {
        if (!m_layers.ContainsKey(layer))
        {
            // A layer's parent object is created on first use and reused for later boxes.
            m_layers[layer] = new GameObject(layer.ToString());
        }
        GameObject box = (GameObject)UnityEngine.Object.Instantiate(ResourceSystem.Load<GameObject>(path));
        box.transform.parent = m_layers[layer].transform;
        callback(box.GetComponent<UIMessageBox>());
    }
}
