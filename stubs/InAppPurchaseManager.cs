// A stand-in for the in-app purchase plug-in's product list: the one no-ads product.
public class InAppPurchaseManager
{
    public static string[] allSkus = { "noads" };
}
