// Stand-in for the window and box prefabs that Unity would load. Each path the game opens maps
// to a GameObject built with that window's components and, for every public widget or GameObject
// field, a fresh child named after the field (arrays get two).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Prefabs
{
    static readonly Dictionary<string, Type[]> s_prefabs = new Dictionary<string, Type[]>
    {
        ["GUI/Pray/Pray"] = new[] { typeof(Pray) },
        ["GUI/Pray/PrayResult"] = new[] { typeof(PrayDrawCard), typeof(PrayAudio), typeof(AudioSource) },
        ["GUI/Pray/PrayShop"] = new[] { typeof(UIWindow) },
        ["GUI/Store/UIStoreNew"] = new[] { typeof(UIStoreNew) },
        ["GUI/Card/CardRuneDetailsWindow"] = new[] { typeof(CardRuneDetailsWindow) },
        ["GUI/CommonWindows/PropInfoBox/PropConsumeBoxPrefab"] = new[] { typeof(UIMessageBox), typeof(PropConsumeBox) },
        ["GUI/Pray/PtExchangeBox"] = new[] { typeof(UIMessageBox), typeof(PtExchangeBox) },
        ["GUI/Pray/PrayHistory"] = new[] { typeof(UIMessageBox), typeof(PrayHistory) },
        ["GUI/Pray/PrayDetails"] = new[] { typeof(UIMessageBox), typeof(PrayDetails) },
        ["GUI/CompettionSeason/CommonRole"] = new[] { typeof(UIMessageBox), typeof(CommonRole) },
    };

    public static GameObject Load(string path)
    {
        return s_prefabs.TryGetValue(path, out Type[] types) ? Build(path.Split('/').Last(), types) : null;
    }

    static GameObject Build(string name, params Type[] types)
    {
        GameObject go = new GameObject(name);
        foreach (Type type in types)
        {
            Component component = go.AddComponent(type);
            foreach (FieldInfo field in type.GetFields())
            {
                Type element = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
                if (element != typeof(GameObject) && !element.IsSubclassOf(typeof(Component)))
                {
                    continue;
                }
                if (field.FieldType.IsArray)
                {
                    Array items = Array.CreateInstance(element, 2);
                    items.SetValue(Child(go, field.Name + 0, element), 0);
                    items.SetValue(Child(go, field.Name + 1, element), 1);
                    field.SetValue(component, items);
                }
                else
                {
                    field.SetValue(component, Child(go, field.Name, element));
                }
            }
        }
        return go;
    }

    static UnityEngine.Object Child(GameObject parent, string name, Type type)
    {
        // Pray's m_tab is a tab carrying PrayTabImg, its highlight off until a click selects it.
        GameObject child = Build(name, name == "m_tab" ? new[] { typeof(PrayTabImg) } : type == typeof(GameObject) ? Type.EmptyTypes : new[] { type });
        child.GetComponent<PrayTabImg>()?.m_objSelect.SetActive(false);
        child.transform.parent = parent.transform;
        return type == typeof(GameObject) ? child : child.m_components.First(type.IsInstanceOfType);
    }
}
