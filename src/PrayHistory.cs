/*
 * Fills the history box from the server's draw history. Each entry's card ids become one
 * comma-joined line of names, in the order the server lists them. On a failed request the label is
 * left as it was.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The history box: the draws made so far, one a line.
/// </summary>
public class PrayHistory : MonoBehaviour
{
    public UILabel m_labHistory;

    public void Init()
    {
        GameServer.Instance.Request("Inori.php?do=GetInoriHistory", null, (GameServer.Response res) =>
        {
            if (!res.Success)
            {
                return;
            }
            List<string> draws = new List<string>();
            for (int i = 0; i < res.Data.Count; i++)
            {
                draws.Add(Singleton<CardDataBase>.Instance.GetCardNames(res.Data[i]["Cards"]));
            }
            m_labHistory.text = string.Join("\n", draws);
        });
    }
}
