/*
 * Shows a product's price in the attached Text once IAP initializes, or a localized label when
 * Display runs. SetOwned changes which localized key is used. Start finds the IAP object and
 * subscribes OnInitialized to its onInitialized event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class DisplayLocalizedIAPPrice : LocalizationPropertyDisplayer
{
    [SerializeField] private string productId = "YOUR_PRODUCT_ID";
    [SerializeField] string key;
    [SerializeField] string key_owned;
    private IAP iap;

    private bool isOwned;
    private void Start()
    {
        iap = FindObjectOfType<IAP>();
        iap.onInitialized += OnInitialized;
    }
    public override void Display(Localization item)
    {
        // When not owned and key is set, key's text is shown; when owned and key_owned is set,
        // that text is shown; otherwise it logs.
        if (key != null && !isOwned)
        {
            GetComponent<Text>().text = item.FindLocalizedText(key);
        }
        else
        if (key_owned != null && isOwned)
        {
            GetComponent<Text>().text = item.FindLocalizedText(key_owned);
        }
        else
        {
            Debug.Log("Localisation key Unknowed", this);
        }
    }


    void OnInitialized(object sender, EventArgs e)
    {
        // An owned product keeps its localized label instead of the price.
        if (!isOwned)
        {
            GetComponent<Text>().text = iap.GetProductPrice(productId);
        }
    }

    public void SetOwned()
    {
        // Only sets the flag; the text changes on the next Display call.
        isOwned = true;
    }
}
