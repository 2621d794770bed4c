using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// The PT exchange box: the pool's PT count and its date range.
/// </summary>
public class PtExchangeBox : MonoBehaviour
{
    public UILabel m_labPTNum;
    public UILabel m_labDate;

    public static async Task<PtExchangeBox> Create()
    {
        TaskCompletionSource<PtExchangeBox> created = new TaskCompletionSource<PtExchangeBox>();
        UISystem.Instance.CreateMessageBox("GUI/Pray/PtExchangeBox", (UIMessageBox box) =>
        {
            created.SetResult(box.GetComponent<PtExchangeBox>());
        });
        return await created.Task;
    }

    public void Init(int type, int ptNum, string dates)
    {
        m_labPTNum.text = ptNum.ToString();
        m_labDate.text = dates;
    }
}
