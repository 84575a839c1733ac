/// <summary>
/// One store product of MyIAPManager_GT.purchaseIDController.
/// </summary>
[System.Serializable]
public class PurchaseIDController
{
    public string purchaseID;

    public PurchaseIDController(string id)
    {
        purchaseID = id;
    }
}
