/*
 * Shows one item exchange recipe: the product slot, each material slot with its pack count over
 * the needed count, and a button that applies the exchange through the attached ExchangeItems.
 */
using UnityEngine;

public class ExchangeItemController : MonoBehaviour {

    public UIEventListener m_btn_Exchange;

    public UIRechargerSlot[] Materials;

    public UILabel[] nums;


    public ExchangeItems m_ExchangeItems;

    public UIRechargerSlot m_product;


    void Start()
    {
        Refresh();
        m_btn_Exchange.onClick += (GameObject bg)=> {

            m_ExchangeItems.ApplyExchangeItem();

        };
        
    }

    void Update()
    {
    }


    public void Refresh()
    {
        if (m_ExchangeItems != null)
        {
            m_product.RItem = m_ExchangeItems.m_Product;

            // Materials and nums are indexed together. Slots past the recipe's material count are
            // hidden; for example, three slots with two materials hide slot 2.
            for (int i = 0; i < Materials.Length; i++)
            {
                if (i < m_ExchangeItems.m_Materials.Count)
                {
                    Materials[i].RItem = m_ExchangeItems.m_Materials[i];
                    nums[i].text = m_ExchangeItems.MaterialNumInPack(i).ToString() + "/" + m_ExchangeItems.m_NeedNum[i].ToString();
                    // Counts turn green when the pack holds at least the needed number and red
                    // otherwise.
                    if (m_ExchangeItems.MaterialNumInPack(i) >= m_ExchangeItems.m_NeedNum[i])
                    {
                        Color c = Color.green;
                        nums[i].color = c;
                    }
                    else
                    {
                        Color c = Color.red;
                        nums[i].color = c;
                    }
                }
                else
                {
                    Materials[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
