// A stand-in for the Google Play billing plug-in: it answers unpaid, so no purchase is ever made.
using System;

public class GoogleIAB
{
    public static void purchaseProduct(string sku)
    {
        Console.WriteLine("Purchase of " + sku + " refused");
    }
}
