/*
 * Two seconds after being enabled, this Unity UI button finds the entry in
 * Purchaser.Instance.productIAP whose Name matches its own. It fills the title and price Text
 * fields from the store controller's localized metadata for that entry's ID. It keeps the ID so a
 * click can request that purchase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ProductButton : MonoBehaviour
{
    public string Name;
    /// <summary>
    /// Stays null until a matching product is found, so OnClick does nothing before the delay ends
    /// or when no name matches.
    /// </summary>
    string productID;
    public Text title;
    public Text price;


    private void OnEnable()
    {
        StartCoroutine(wait());
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(2f);
        if (Name != "")
        {
            UpdateData(Name);
        }
    }


    void UpdateData(string productName)
    {
        foreach (ProductIAP temp in Purchaser.Instance.productIAP)
        {
            if (temp.Name == productName)
            {
                if (title != null)
                {
                    string titleName = Purchaser.m_StoreController.products.WithID(temp.ID).metadata.localizedTitle.ToString();
                    // An empty localized string shows "????" instead.
                    if (titleName != "")
                    {
                        title.text = titleName;
                    }
                    else
                    {
                        title.text = "????";
                    }
                }
                if (price != null)
                {
                    string tempPrice = Purchaser.m_StoreController.products.WithID(temp.ID).metadata.localizedPriceString.ToString();
                    if (tempPrice != "")
                    {
                        price.text = tempPrice;
                    }
                    else
                    {
                        price.text = "????";
                    }
                }
                productID = temp.ID;
                // Stops at the first match, so duplicate names use the earliest entry.
                return;
            }
        }
    }

    public void OnClick()
    {
        if (!string.IsNullOrEmpty(productID))
        {
            Purchaser.Instance.BuyProductID(productID);
        }
    }
}
