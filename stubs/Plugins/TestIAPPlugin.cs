// Stand-in for the TestIAPPlugin billing plug-in, found in the scene by Config.CostRMB: it prints
// each payment request and credits nothing (unpaid). Only a test's own call (Pay, visible to the
// tests alone) makes it pay, and then it credits the pack as the store's success would.
using UnityEngine;

public class TestIAPPlugin : MonoBehaviour
{
    public void payForProduct(string productName, int shopDefId, int amount)
    {
        Debug.Log("TestIAPPlugin: pay for " + productName + " (shop " + shopDefId + ", " + amount + "); not paid");
    }

    internal void Pay(int shopDefId)
    {
        GameGlobal.CostRMB(shopDefId);
    }
}
