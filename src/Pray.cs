/*
 * Runs a draw window: loading or refreshing it asks the server for pool info, and OnPrayInfo
 * builds one tab per pool entry and then selects the tab stored in PrayData.PrayType. PrayInfoData
 * copies the selected entry's costs, balances and ids into fields that the click handlers read
 * later, so every button assumes a tab has already been loaded. Draw buttons check those fields,
 * then open either a shortage box that leads to the store or a confirmation box that calls
 * PrayDrawCard.Init. Banners are fetched by URL and cached by file name, and a late download is
 * shown only if it still matches the current tab. PrayAudio just plays the AudioSource on its own
 * object.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;
using P31RestKit;

/// <summary>
/// Most fields below are filled per tab by PrayInfoData and read by the click handlers, so a
/// handler that runs before the first server reply finds them unset.
/// </summary>
public class Pray : UIWindow
{
    public UITexture m_texPrayBanner;

    /// <summary>
    /// Index 0 is the cost icon for a single draw and index 1 the icon for ten draws, matching the
    /// two entries of m_texPrayPrice.
    /// </summary>
    public UITexture[] m_sprConsumeProp;
    public UILabel m_labPoint;              // 祈愿券数量
    public UILabel m_labNewCurrency;        // 星钻数量
    public UILabel m_labFreeCoupon;
    public UILabel m_labLuckyValue;         // 幸运值
    public UILabel m_labPTNum;              // 增益道具数量
    public UILabel m_labOverTime;           // 结束时间
    /// <summary>
    /// Two card-detail buttons; PrayInfoData shows one or both depending on how many UrlCardId
    /// entries the selected pool has.
    /// </summary>
    public GameObject[] m_pobjViewCardDetails;
    public GameObject m_pobjPT;              //增益道具
    /// <summary>
    /// Index 0 shows the single-draw cost and index 1 the ten-draw cost; a "[FF0000]" prefix is the
    /// NGUI colour code that marks a cost the player cannot currently pay.
    /// </summary>
    public UILabel[] m_texPrayPrice;        //祈愿数量
    public UITexture m_texTicket;           //祈愿券Icon
    public UIGrid m_grid;
    public GameObject m_tab;
    /// <summary>
    /// Holds the tabs in server order, so the tab for PrayType n sits at index n - 1.
    /// </summary>
    List<PrayTabImg> m_prayTabImgList;
    /// <summary>
    /// Prop cost of one draw and of ten draws for the selected pool, parsed from PropCost and
    /// PropTenTimesBatchCost.
    /// </summary>
    private int couponOne;
    private int couponTen;

    public GameObject m_objPoint;
    public GameObject m_objNewCurrency;
    public GameObject m_objFreeCoupon;
    public UIGrid m_topGrid;

    protected override void OnLoad(UISystem.Navigation op)
    {
        // Loading stays flagged until OnPrayInfo calls OnLoadOK, which it does whether or not the
        // request succeeds.
        op.startLoading = true;
        // Only a fresh open resets to the first tab; OnRefresh leaves PrayType alone, so a refresh
        // reselects the last tab the player viewed.
        Singleton<PrayData>.Instance.PrayType = 1;
        Singleton<PrayData>.Instance.UserDefaultDecompose();
        m_prayTabImgList = new List<PrayTabImg>();
        GameServer.Instance.Request("Inori.php?do=GetInoriInfo", null, OnPrayInfo);
    }

    protected override void OnRefresh(UISystem.Navigation op)
    {
        AudioSystem.DisableBGM = false;
        // Tabs are rebuilt from the new response, so the old list and the old tab objects are
        // discarded first.
        m_prayTabImgList = new List<PrayTabImg>();
        // Unity's Destroy is deferred to the end of the frame, so childCount stays stable while
        // this loop runs.
        for (int i = 0; i < m_grid.transform.childCount; i++)
        {
            Destroy(m_grid.transform.GetChild(i).gameObject);
        }
        GameServer.Instance.Request("Inori.php?do=GetInoriInfo", null, OnPrayInfo);
    }

    private void OnPrayInfo(GameServer.Response res)
    {
        // Ends the loading state before the success check, so a failed request still clears it and
        // then closes the window.
        UISystem.Instance.OnLoadOK(gameObject);
        if (!res.Success)
        {
            UISystem.Instance.Backward(gameObject);
            return;
        }
        // Stored so PrayInfoData can read the shared Points and InoriStone balances for any tab.
        Singleton<PrayData>.Instance.PrayAllData = res.Data;
        // PT is optional; when it is missing, PTdata keeps whatever it held before.
        if (res.Data.Contains("PT"))
        {
            PTdata = res.Data["PT"];
        }
        // A missing LucyNum key shows as "0".
        m_labLuckyValue.text = res.Data.Contains("LucyNum") ? res.Data["LucyNum"].ToString() : "0";
        InoriData = res.Data["Inori"];
        // Tab objects are named i + 1, so a tab's name is the 1-based index that PrayInfoData
        // turns back into InoriData[index - 1]; for example, the third entry gets the name "3".
        for (int i = 0; i < InoriData.Count; i++)
        {
            GameObject tabItem = UnityEngine.Object.Instantiate(m_tab) as GameObject;
            tabItem.name = (i + 1).ToString();
            tabItem.transform.parent = m_grid.gameObject.transform;
            tabItem.transform.localScale = Vector3.one;
            tabItem.transform.localPosition = Vector3.zero;
            taburl = InoriData[i]["IconUrl"].ToString();
            PrayTabImg script = tabItem.GetComponent<PrayTabImg>();
            script.Init(taburl);
            m_prayTabImgList.Add(script);
            int type = int.Parse(InoriData[i]["Type"].ToString());
            // Overwritten on every pass, so after the loop PoolPriority holds the value of the
            // last entry.
            Singleton<PrayData>.Instance.PoolPriority = int.Parse(InoriData[i]["PoolPriority"].ToString());
        }

        // Lays out the newly added tabs in the grid.
        m_grid.Reposition();
        // OnClickTab reads only obj.name, so a throwaway object named after PrayType lets the load
        // path reuse the click handler; it is destroyed right after.
        GameObject tab = new GameObject();
        tab.name = Singleton<PrayData>.Instance.PrayType.ToString();
        OnClickTab(tab);
        Destroy(tab);
        // When AwardInfoType is "2", the result window opens on top of this one.
        if (res.Data["AwardInfoType"].ToString() == "2")
        {
            UISystem.Instance.CreateWindow("GUI/Pray/PrayResult");
        }
    }

    /// <summary>
    /// Copies the entries of PTdata, treated as a dictionary, into a list and shows the value whose
    /// key equals type. If no key matches, the label and ptNum keep their previous values.
    /// </summary>
    void ShowPTNum(string type)
    {
        List<DictionaryEntry> entries = new List<DictionaryEntry>();
        foreach (DictionaryEntry de in (IDictionary)PTdata)
            entries.Add(de);
        for (int j = 0; j < entries.Count; j++)
        {
            DictionaryEntry item = entries[j];
            if (type == item.Key.ToString())
            {
                m_labPTNum.text = item.Value.ToString();
                ptNum = item.Value.ToString();
            }
        }
    }

    /// <summary>
    /// Order matters: the old tab is deselected with the old PrayType before PrayInfoData
    /// overwrites it. Example: PrayType is 1 and tab "3" is clicked, so tab [0] is deselected,
    /// InoriData[2] is loaded, PrayType becomes 3 and tab [2] is selected.
    /// </summary>
    private void OnClickTab(GameObject obj)
    {
        m_prayTabImgList[Singleton<PrayData>.Instance.PrayType - 1].setSelect(false);
        PrayInfoData(int.Parse(obj.name));
        m_prayTabImgList[Singleton<PrayData>.Instance.PrayType - 1].setSelect(true);
    }
    public JsonData InoriData;
    /// <summary>
    /// The entry for the selected tab, which the ticket details and the draw confirmation read for
    /// PropId.
    /// </summary>
    JsonData inoriData;
    string url;
    string prayOnce;
    string prayTen;
    int ticket;
    int freeCoupon;
    int newCurrency;
    JsonData PTdata; // type:数量
    /// <summary>
    /// Kept as text and parsed only when the exchange box opens, so it reflects the last ShowPTNum
    /// match.
    /// </summary>
    string ptNum;
    string skillId;                 // 如果有契约条件，是不会奖励这个技能id卡牌的，但是我们需要给玩家展示这个技能的提升（无条件争议过）
    string contractskillId;         // 服务器存在SkillNew

    string contractCondition;       // 契约条件
    /// <summary>
    /// The selected entry's Type; it is passed to PrayDrawCard, PrayDetails and PtExchangeBox, and
    /// "1" hides the over-time label.
    /// </summary>
    string drawType;
    string startDate;
    JsonData CardIdData;
    string chooseStatus; // （1星钻，2：祈愿券，3：祈愿券、星钻）
    string taburl;
    /// <summary>
    /// Reads the balances, then sets the cost icons and prices by chooseStatus, then the PT and
    /// over-time visibility, the card-detail buttons and the banner. It finishes by recording index
    /// as PrayType.
    /// </summary>
    private void PrayInfoData(int index)
    {
        Debug.LogWarning("index" + index);
        inoriData = InoriData[index - 1];
        // Points and InoriStone are shared across pools, so they come from the whole response and
        // not from the entry.
        m_labPoint.text = Singleton<PrayData>.Instance.PrayAllData["Points"].ToString();
        m_labNewCurrency.text = Singleton<PrayData>.Instance.PrayAllData["InoriStone"].ToString();
        ticket = int.Parse(Singleton<PrayData>.Instance.PrayAllData["Points"].ToString());
        newCurrency = int.Parse(Singleton<PrayData>.Instance.PrayAllData["InoriStone"].ToString());

        prayOnce = inoriData["StoneCost"].ToString();//单次支付的星钻
        prayTen = inoriData["StoneTenTimesBatchCost"].ToString();
        couponOne = int.Parse(inoriData["PropCost"].ToString());
        couponTen = int.Parse(inoriData["PropTenTimesBatchCost"].ToString());
        chooseStatus = inoriData["ChooseStatus"].ToString();
        // Stone-only pricing: both slots use the "00" icon, and each price turns red if the stone
        // balance is below it. Example: costs 150 and 1500 with 800 stones leave the single price
        // plain and the ten price red.
        if (chooseStatus == "1")
        {//只需要星钻
            m_objNewCurrency.SetActive(true);
            m_objFreeCoupon.SetActive(false);

            Common.LoadPropImg("00", m_sprConsumeProp[0]);
            Common.LoadPropImg("00", m_sprConsumeProp[1]);
            if (newCurrency >= int.Parse(prayTen))
            {
                m_texPrayPrice[1].text = prayTen;//只需要星钻的情况下，达到10星钻，显示10
                m_texPrayPrice[0].text = prayOnce;
            }
            else if (newCurrency >= int.Parse(prayOnce))
            {
                m_texPrayPrice[0].text = prayOnce;
                m_texPrayPrice[1].text = "[FF0000]" + prayTen;
            }
            else
            {
                m_texPrayPrice[1].text = "[FF0000]" + prayTen;
                m_texPrayPrice[0].text = "[FF0000]" + prayOnce;
            }
        }
        else if (chooseStatus == "2")
        {//只需要祈愿卷
            m_objNewCurrency.SetActive(false);
            m_objFreeCoupon.SetActive(true);

            Common.LoadPropImg(inoriData["PropId"].ToString(), m_texTicket);
            m_labFreeCoupon.text = inoriData["UserPropNum"].ToString();
            freeCoupon = int.Parse(inoriData["UserPropNum"].ToString());

            Common.LoadPropImg(inoriData["PropId"].ToString(), m_sprConsumeProp[0]);
            Common.LoadPropImg(inoriData["PropId"].ToString(), m_sprConsumeProp[1]);
            if (freeCoupon >= couponTen)
            {
                m_texPrayPrice[0].text = couponOne.ToString();
                m_texPrayPrice[1].text = couponTen.ToString();
            }
            else if (freeCoupon >= couponOne && freeCoupon < couponTen)
            {
                m_texPrayPrice[0].text = couponOne.ToString();
                m_texPrayPrice[1].text = "[FF0000]" + couponTen.ToString();
            }
            else
            {
                m_texPrayPrice[0].text = "[FF0000]" + couponOne.ToString();
                m_texPrayPrice[1].text = "[FF0000]" + couponTen.ToString();
            }
        }
        else//先消耗(道具 然后 星钻)3
        {
            m_objFreeCoupon.SetActive(true);
            Common.LoadPropImg(inoriData["PropId"].ToString(), m_texTicket);
            m_labFreeCoupon.text = inoriData["UserPropNum"].ToString();
            freeCoupon = int.Parse(inoriData["UserPropNum"].ToString());

            m_objNewCurrency.SetActive(true);
            if (freeCoupon >= couponTen)
            {
                Common.LoadPropImg(inoriData["PropId"].ToString(), m_sprConsumeProp[0]);
                Common.LoadPropImg(inoriData["PropId"].ToString(), m_sprConsumeProp[1]);

                m_texPrayPrice[0].text = couponOne.ToString();
                m_texPrayPrice[1].text = couponTen.ToString();
            }
            else if (freeCoupon >= couponOne && freeCoupon < couponTen)
            {
                Common.LoadPropImg(inoriData["PropId"].ToString(), m_sprConsumeProp[0]);
                Common.LoadPropImg("00", m_sprConsumeProp[1]);
                m_texPrayPrice[0].text = couponOne.ToString();

                if (newCurrency >= int.Parse(prayTen))
                {
                    m_texPrayPrice[1].text = prayTen;
                }
                else
                {
                    m_texPrayPrice[1].text = "[FF0000]" + prayTen;
                }
            }
            else//不足
            {
                Common.LoadPropImg("00", m_sprConsumeProp[0]);
                Common.LoadPropImg("00", m_sprConsumeProp[1]);
                if (newCurrency >= int.Parse(prayTen))
                {
                    m_texPrayPrice[1].text = prayTen;
                    m_texPrayPrice[0].text = prayOnce;
                }
                else if (newCurrency >= int.Parse(prayOnce))
                {
                    m_texPrayPrice[0].text = prayOnce;
                    m_texPrayPrice[1].text = "[FF0000]" + prayTen;
                }
                else
                {
                    m_texPrayPrice[1].text = "[FF0000]" + prayTen;
                    m_texPrayPrice[0].text = "[FF0000]" + prayOnce;
                }
            }
        }
        // Re-laid out because the currency objects' active states may just have changed.
        m_topGrid.Reposition();

        // Set only after pricing so that OnClickTab can still deselect the previously selected
        // tab.
        Singleton<PrayData>.Instance.PrayType = index;
        url = inoriData["ImageUrl"].ToString();
        drawType = inoriData["Type"].ToString();
        startDate = inoriData["StartDate"].ToString();
        // Type "1" hides the PT panel and the over-time label, and any other type fills the PT
        // count for that type.
        if (drawType == "1")
        {
            m_pobjPT.SetActive(false);
            m_labOverTime.gameObject.SetActive(false);
        }
        else
        {
            ShowPTNum(drawType);
            m_pobjPT.SetActive(true);
            m_labOverTime.gameObject.SetActive(true);
        }

        // PTStatus has the final say on the PT panel, overriding the choice just made from
        // drawType; the over-time label follows drawType only.
        if (inoriData["PTStatus"].ToString() == "1")
        {
            ShowPTNum(drawType);
            m_pobjPT.SetActive(true);
        }
        else
        {
            m_pobjPT.SetActive(false);
        }

        CardIdData = inoriData["UrlCardId"];
        m_labOverTime.text = inoriData["OverDate"].ToString();
        // More than one card id shows both buttons at the side-by-side positions; zero or one id
        // shows only the first button at a single centred position.
        if (CardIdData.Count > 1)
        {
            m_pobjViewCardDetails[0].transform.localPosition = new Vector3(162, -108, 0);
            m_pobjViewCardDetails[1].transform.localPosition = new Vector3(407, -83, 0);
            m_pobjViewCardDetails[0].SetActive(true);
            m_pobjViewCardDetails[1].SetActive(true);
        }
        else
        {
            m_pobjViewCardDetails[0].transform.localPosition = new Vector3(288, -130, 0);
            m_pobjViewCardDetails[0].SetActive(true);
            m_pobjViewCardDetails[1].SetActive(false);
        }
        TexBanner(url);
    }

    /// <summary>
    /// Shows the name and description of a fixed prop id in the shared info popup.
    /// </summary>
    void OnClickPointDetailsl()
    {
        PropData pd = Singleton<PropDataBase>.Instance.GetPropDataForID("9001");
        Singleton<EndlessPalaceControl>.Instance.ShowObjInfo(pd.Name, pd.Description);
    }

    /// <summary>
    /// Uses the selected pool's PropId, so the text depends on the current tab.
    /// </summary>
    void OnClickTicketDetailsl()
    {
        PropData pd = Singleton<PropDataBase>.Instance.GetPropDataForID(inoriData["PropId"].ToString());
        Singleton<EndlessPalaceControl>.Instance.ShowObjInfo(pd.Name, pd.Description);
    }

    void OnClickNewCurrencyDetailsl()
    {
        string newCurrencyName = LanguageSystem.Instance.IDTable.GetUIString("Award_88");
        string newCurrencyDescription = LanguageSystem.Instance.IDTable.GetUIString("Award_88_Describe");
        Singleton<EndlessPalaceControl>.Instance.ShowObjInfo(newCurrencyName, newCurrencyDescription);
    }

    void OnClickLuckyDetailsl()
    {
        string luckName = LanguageSystem.Instance.IDTable.GetUIString("HD_maze_luck");
        string luckDescription = LanguageSystem.Instance.IDTable.GetUIString("Pray_LuckyDescribe");
        Singleton<EndlessPalaceControl>.Instance.ShowObjInfo(luckName, luckDescription);
    }
    /// <summary>
    /// One card id per details button; slot 0 is written by the first handler and slot 1 by the
    /// second.
    /// </summary>
    string[] cardId = new string[2];
    /// <summary>
    /// A ContractCondition in the entry routes SkillNew into contractskillId; otherwise it goes
    /// into skillId, and contractCondition is set to null to mark "no contract". The chosen skill
    /// then decides the card info: empty gives 0 and false as the third and fourth arguments,
    /// non-empty gives 15 and true. Example: {CardId, SkillNew "y"} with no contract passes skill
    /// "y", 15, true and an empty condition.
    /// </summary>
    void OnClickViewCardDetails1()
    {
        if (CardIdData[0].Contains("ContractCondition"))
        {
            contractCondition = CardIdData[0]["ContractCondition"].ToString();
            if (CardIdData[0].Contains("SkillNew"))
            {
                contractskillId = CardIdData[0]["SkillNew"].ToString();
                cardId[0] = CardIdData[0]["CardId"].ToString();
            }
            else
            {
                contractskillId = "";
                cardId[0] = CardIdData[0]["CardId"].ToString();
            }
        }
        else
        {
            contractCondition = null;
            if (CardIdData[0].Contains("SkillNew"))
            {
                skillId = CardIdData[0]["SkillNew"].ToString();
                cardId[0] = CardIdData[0]["CardId"].ToString();
            }
            else
            {
                skillId = "";
                cardId[0] = CardIdData[0]["CardId"].ToString();
            }
        }
        CardData carddata = Singleton<CardDataBase>.Instance.GetCardForID(cardId[0]);
        if (string.IsNullOrEmpty(contractCondition == null ? skillId : contractskillId))
        {
            CardRuneDetailsWindow.ShowUserCard(new UserCardInfo("", cardId[0], 0, false, contractCondition == null ? skillId : contractskillId,
           0, 0, 0, 0, 0, contractCondition == null ? "" : contractCondition, 0, 0, null, null, null, null, 0),
           CardRuneDetailsWindow.ButtonType.None, CardRuneDetailsWindow.ButtonType.None);
        }
        else
        {
            CardRuneDetailsWindow.ShowUserCard(new UserCardInfo("", cardId[0], 15, true, contractCondition == null ? skillId : contractskillId,
                0, 0, 0, 0, 0, contractCondition == null ? "" : contractCondition, 0, 0, null, null, null, null, 0),
                CardRuneDetailsWindow.ButtonType.None, CardRuneDetailsWindow.ButtonType.None);
        }

    }

    /// <summary>
    /// Same as the first handler but for UrlCardId[1]; the button that calls it is visible only
    /// when at least two ids exist.
    /// </summary>
    void OnClickViewCardDetails2()
    {
        if (CardIdData[1].Contains("ContractCondition"))
        {
            contractCondition = CardIdData[1]["ContractCondition"].ToString();
            if (CardIdData[1].Contains("SkillNew"))
            {
                contractskillId = CardIdData[1]["SkillNew"].ToString();
                cardId[1] = CardIdData[1]["CardId"].ToString();
            }
            else
            {
                contractskillId = "";
                cardId[1] = CardIdData[1]["CardId"].ToString();
            }
        }
        else
        {
            contractCondition = null;
            if (CardIdData[1].Contains("SkillNew"))
            {
                skillId = CardIdData[1]["SkillNew"].ToString();
                cardId[1] = CardIdData[1]["CardId"].ToString();
            }
            else
            {
                skillId = "";
                cardId[1] = CardIdData[1]["CardId"].ToString();
            }
        }
        CardData carddata = Singleton<CardDataBase>.Instance.GetCardForID(cardId[1]);
        if (string.IsNullOrEmpty(contractCondition == null ? skillId : contractskillId))
        {
            CardRuneDetailsWindow.ShowUserCard(new UserCardInfo("", cardId[1], 0, false, contractCondition == null ? skillId : contractskillId,
           0, 0, 0, 0, 0, contractCondition == null ? "" : contractCondition, 0, 0, null, null, null, null, 0),
           CardRuneDetailsWindow.ButtonType.None, CardRuneDetailsWindow.ButtonType.None);
        }
        else
        {
            CardRuneDetailsWindow.ShowUserCard(new UserCardInfo("", cardId[1], 15, true, contractCondition == null ? skillId : contractskillId,
                0, 0, 0, 0, 0, contractCondition == null ? "" : contractCondition, 0, 0, null, null, null, null, 0),
                CardRuneDetailsWindow.ButtonType.None, CardRuneDetailsWindow.ButtonType.None);
        }
    }


    /// <summary>
    /// 祈愿商店
    /// </summary>
    public void OnClickShop()
    {
        // The callback runs on the created store window and calls OnClickJinnzhuan on it.
        UISystem.Instance.CreateWindow("GUI/Store/UIStoreNew", layer => layer.GetComponent<UIStoreNew>().OnClickJinnzhuan());
    }

    public void OnClickClose()
    {
        UISystem.Instance.Backward(gameObject);
    }

    /// <summary>
    /// async void lets the handler await the box's creation; the period text is startDate, "--" and
    /// the over-time label's current text.
    /// </summary>
    public async void OnClickPtExchange()
    {
        var box = await PtExchangeBox.Create();
        box.Init(int.Parse(drawType), int.Parse(ptNum), startDate + "--" + m_labOverTime.text);
    }


    /// <summary>
    /// 历史记录
    /// </summary>
    public void OnClickHistory()
    {
        UISystem.Instance.CreateMessageBox("GUI/Pray/PrayHistory", (UIMessageBox box) =>
        {
            box.GetComponent<PrayHistory>().Init();
        });
    }

    /// <summary>
    /// 卡池规则
    /// </summary>
    public void OnClickPrayDetails()
    {
        // Passes the selected pool's Type so the rules window matches the current tab.
        UISystem.Instance.CreateMessageBox("GUI/Pray/PrayDetails", (UIMessageBox box) =>
        { box.GetComponent<PrayDetails>().Init(int.Parse(drawType)); });
    }

    /// <summary>
    /// 单次
    /// </summary>
    public void OnClickPrayOnceTimes()
    {
        bool isBuyStar = false;
        if (int.Parse(prayOnce) > newCurrency && chooseStatus == "1")
        {//星钻
            isBuyStar = true;
        }
        else if (freeCoupon < couponOne && chooseStatus == "2")
        {//祈愿券
            return;
        }
        else if (freeCoupon < couponOne && int.Parse(prayOnce) > newCurrency && chooseStatus == "3")
        {//祈愿券、星钻
            isBuyStar = true;
        }

        if (isBuyStar)
        {
            UISystem.Instance.CreateMessageBox("GUI/CommonWindows/PropInfoBox/PropConsumeBoxPrefab", UILayer.ZOrder.Layer_MessageBox_Medium,
            (UIMessageBox layer) =>
            {
                string tips = LanguageSystem.Instance.IDTable.GetUIString("EvilWave_LackProp");// 星钻不足
                string confirm = LanguageSystem.Instance.IDTable.GetUIString("HD_confirm");
                // Only a result of 2 from the shortage box opens the store, on the same page that
                // OnClickShop uses.
                layer.GetComponent<PropConsumeBox>().Init(tips, "", false, "", confirm, (int ret) =>{
                    if (ret == 2)
                    {
                        UISystem.Instance.CreateWindow("GUI/Store/UIStoreNew", layerTmp => layerTmp.GetComponent<UIStoreNew>().OnClickJinnzhuan());
                    }
                });
               
            }); return;
        }
        UISystem.Instance.CreateMessageBox("GUI/CommonWindows/PropInfoBox/PropConsumeBoxPrefab", UILayer.ZOrder.Layer_MessageBox_Medium,
            (UIMessageBox layer) =>
            {
                string tips;
                string useImg;
                string confirm = LanguageSystem.Instance.IDTable.GetUIString("Use");
                PropConsumeBox script = layer.GetComponent<PropConsumeBox>();
                // The cost text uses the same choice as slot 0 in PrayInfoData: stones for "1",
                // props for "2", and for mixed pools props if they cover one draw, else stones.
                if (chooseStatus == "1")
                {//星钻
                    tips = Common.FillString(LanguageSystem.Instance.IDTable.GetUIString("Pray_ConcumesTips"), new string[] { prayOnce });//扣除祈愿星钻
                    useImg = "00";
                }
                else if (chooseStatus == "2")
                {//祈愿券
                    tips = Common.FillString(LanguageSystem.Instance.IDTable.GetUIString("Pray_ConcumesTips"), new string[] { couponOne.ToString() });
                    useImg = inoriData["PropId"].ToString();
                }
                else
                {
                    if (freeCoupon >= couponOne)
                    {
                        tips = Common.FillString(LanguageSystem.Instance.IDTable.GetUIString("Pray_ConcumesTips"), new string[] { couponOne.ToString() });
                        useImg = inoriData["PropId"].ToString();
                    }
                    else
                    {
                        tips = Common.FillString(LanguageSystem.Instance.IDTable.GetUIString("Pray_ConcumesTips"), new string[] { prayOnce });//扣除祈愿星钻
                        useImg = "00";
                    }
                }
                // The icon position depends on whether the client language is "en".
                if (GameClient.Instance.m_strLanguage == "en")
                {
                    script.m_texPropIcon.gameObject.transform.localPosition = new Vector3(-36, 62, script.m_texPropIcon.transform.localPosition.z);
                }
                else
                {
                    script.m_texPropIcon.gameObject.transform.localPosition = new Vector3(-18, 52, script.m_texPropIcon.transform.localPosition.z);
                }
                // The label's z is taken from the icon, not from the label itself.
                script.m_labContent.gameObject.transform.localPosition = new Vector3(-216, 24, script.m_texPropIcon.transform.localPosition.z);
                script.Init(tips, useImg, true, "", confirm, (int ret) =>
                {
                    if (ret == 2)
                    {
                        // The state of the box's m_confirm object goes to PrayDrawCard.Init as its
                        // third argument; the second argument 0 marks the single draw.
                        if (script.m_confirm.activeSelf)
                        {
                            PrayDrawCard.Init(drawType, 0, true);
                        }
                        else
                        {
                            PrayDrawCard.Init(drawType, 0, false);
                        }

                    }
                });
                // Called after Init, so this display setting is applied once the box has been
                // initialised.
                script.setCheckBtndisplay(true);
            });
    }

    /// <summary>
    /// 十连
    /// </summary>
    public void OnClickPrayTenTimes()
    {
        bool isBuyStar = false;
        if (int.Parse(prayTen) > newCurrency && chooseStatus == "1")
        {//星钻
            isBuyStar = true;
        }
        else if (freeCoupon < couponTen && chooseStatus == "2")
        {//祈愿券
            return;
        }
        else if (freeCoupon < couponTen && int.Parse(prayTen) > newCurrency && chooseStatus == "3")
        {//祈愿券、星钻
            isBuyStar = true;
        }
        if (isBuyStar)
        {
            UISystem.Instance.CreateMessageBox("GUI/CommonWindows/PropInfoBox/PropConsumeBoxPrefab", UILayer.ZOrder.Layer_MessageBox_Medium,
            (UIMessageBox layer) =>
            {
                string tips = LanguageSystem.Instance.IDTable.GetUIString("EvilWave_LackProp");//星钻不足
                string confirm = LanguageSystem.Instance.IDTable.GetUIString("HD_confirm");
                layer.GetComponent<PropConsumeBox>().Init(tips, "", false, "", confirm, (int ret) =>{
                    if (ret == 2)
                    {
                        UISystem.Instance.CreateWindow("GUI/Store/UIStoreNew", layerTmp=> layerTmp.GetComponent<UIStoreNew>().OnClickJinnzhuan());
                    }
                });
            }); return;
        }
        UISystem.Instance.CreateMessageBox("GUI/CommonWindows/PropInfoBox/PropConsumeBoxPrefab", UILayer.ZOrder.Layer_MessageBox_Medium,
            (UIMessageBox layer) =>
            {
                string tips;
                string useImg;
                if (chooseStatus == "1")
                {//星钻
                    tips = Common.FillString(LanguageSystem.Instance.IDTable.GetUIString("Pray_ConcumesTips"), new string[] { prayTen });
                    useImg = "00";
                }
                else if (chooseStatus == "2")
                {//祈愿券
                    tips = Common.FillString(LanguageSystem.Instance.IDTable.GetUIString("Pray_ConcumesTips"), new string[] { couponTen.ToString() });
                    useImg = inoriData["PropId"].ToString();
                }
                else
                {
                    // For mixed pools, props are charged only if they cover all ten draws;
                    // otherwise the stone price is shown, matching slot 1 in PrayInfoData.
                    if (freeCoupon >= couponTen)
                    {
                        tips = Common.FillString(LanguageSystem.Instance.IDTable.GetUIString("Pray_ConcumesTips"), new string[] { couponTen.ToString() });
                        useImg = inoriData["PropId"].ToString();
                    }
                    else
                    {
                        tips = Common.FillString(LanguageSystem.Instance.IDTable.GetUIString("Pray_ConcumesTips"), new string[] { prayTen });//扣除祈愿星钻
                        useImg = "00";
                    }
                }

                string confirm = LanguageSystem.Instance.IDTable.GetUIString("Use");
                PropConsumeBox script = layer.GetComponent<PropConsumeBox>();
                
                if (GameClient.Instance.m_strLanguage == "en")
                {
                    script.m_texPropIcon.gameObject.transform.localPosition = new Vector3(-36, 62, script.m_texPropIcon.transform.localPosition.z);
                }
                else
                {
                    script.m_texPropIcon.gameObject.transform.localPosition = new Vector3(-18, 52, script.m_texPropIcon.transform.localPosition.z);
                }
                script.m_labContent.gameObject.transform.localPosition = new Vector3(-216, 24, script.m_texPropIcon.transform.localPosition.z);
                script.Init(tips, useImg, true, "", confirm, (int ret) =>
                {
                    if (ret == 2)
                    {
                        // The m_confirm state is forwarded exactly as in the single draw, but with
                        // 1 as the second argument.
                        if (script.m_confirm.activeSelf)
                        {
                            PrayDrawCard.Init(drawType, 1, true);
                        }
                        else
                        {
                            PrayDrawCard.Init(drawType, 1, false);
                        }
                    }
                });
                script.setCheckBtndisplay(true);
            });
    }

    private void OnClickPrayShop()
    {
        UISystem.Instance.CreateWindow("GUI/Pray/PrayShop");
    }

    /// <summary>
    /// Caches banners by the last path segment of the URL, splitting on either slash; for example,
    /// ".../pool/a.png" becomes "a.png". A cache hit is shown at once. Otherwise the placeholder is
    /// loaded into the cache on first need, shown, and the real image is requested.
    /// </summary>
    public void TexBanner(string url)
    {
        var names = url.Split('/', '\\');
        // Records the most recently requested banner so that OnBanner can ignore downloads for
        // tabs the player has already left.
        _currentName = names[names.Length - 1];
        if (NewMenuData.Instance.ExsitTexture(_currentName))
        {
            m_texPrayBanner.mainTexture = NewMenuData.Instance.m_objTextureWeather[_currentName];
            return;
        }

        if (!NewMenuData.Instance.ExsitTexture("loading"))
        {
            Texture texture = ResourceSystem.Load<Texture2D>("UIAtlas/Pray/jiazaizhong_di");
            NewMenuData.Instance.AddTexture("loading", texture);
        }

        m_texPrayBanner.mainTexture = NewMenuData.Instance.m_objTextureWeather["loading"];
        WebRequest.GetUrl(url, OnBanner);
    }
    string _currentName;

    /// <summary>
    /// Errors are logged and dropped. A downloaded texture is always cached under its URL file
    /// name, even if the window has closed, but it is applied only while it is still the current
    /// banner. Example: switching from tab A to tab B before A's image arrives caches A and keeps
    /// showing B.
    /// </summary>
    void OnBanner(UnityWebRequest www)
    {
        if (!string.IsNullOrEmpty(www.error))
        {
            DebugLog.Log(www.error);
            return;
        }

        Texture2D t2d = (www.downloadHandler as DownloadHandlerTexture).texture;
        if (null != t2d)
        {
            char[] c = { '/', '\\' };
            string[] names = www.url.Split(c);
            string name = names[names.Length - 1];

            NewMenuData.Instance.AddTexture(name, t2d);

            // Unity's overloaded null check also catches a destroyed UITexture after the window
            // closes.
            if (null == m_texPrayBanner)
            {
                return;
            }

            if (name != _currentName)
            {
                return;
            }
            m_texPrayBanner.mainTexture = t2d;
        }
    }

    /// <summary>
    /// Opens the shared rules window and initialises it with 6.
    /// </summary>
    void OnRole()
    {
        UISystem.Instance.CreateMessageBox("GUI/CompettionSeason/CommonRole",
        (UIMessageBox layer) =>
        {
            layer.GetComponent<CommonRole>().init(6);
        });
    }
}

/// <summary>
/// Plays the AudioSource found on the same GameObject when init is called.
/// </summary>
public class PrayAudio : MonoBehaviour
{
    public AudioSource m_objAudio;

    public void init()
    {
        // The field is public, but init replaces any value set on it with the component found
        // here.
        m_objAudio = gameObject.GetComponent<AudioSource>();
        m_objAudio.Play();
    }
}
