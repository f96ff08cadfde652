// Stand-in for the in-app purchase store (not a store): it answers prices from its own product list,
// once ready, and sells nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IAP : MonoBehaviour
{
    [Serializable]
    public class Product
    {
        public string id;
        public string price;
    }

    [SerializeField] private List<Product> products = null;

    /// <summary>Raised once the store is ready: a frame after Start, as a real store answers later.</summary>
    public event EventHandler onInitialized;

    private void Start()
    {
        StartCoroutine(Initialize());
    }

    private IEnumerator Initialize()
    {
        yield return null;
        onInitialized?.Invoke(this, EventArgs.Empty);
    }

    public string GetProductPrice(string productId)
    {
        var product = products.Find(p => p.id == productId);
        if (product == null)
        {
            Debug.LogError("Product " + productId + " is not listed.", this);
            return "";
        }
        return product.price;
    }
}
