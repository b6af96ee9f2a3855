// Stand-in for Google Play billing, which can't be had here: it prints what it was asked and its
// answer, and it answers unpaid. Only a test's own call may set paid.
using System;

public static class GooglePlayBilling
{
    internal static bool paid;

    // Asks to buy the product with the app's billing key, and tells whether the purchase is paid.
    public static bool Purchase(string key, string product)
    {
        Console.WriteLine($"billing: buy {product} with key \"{key}\": {(paid ? "paid" : "unpaid")}");
        return paid;
    }
}
