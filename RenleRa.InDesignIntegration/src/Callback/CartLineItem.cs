/*
 * Holds one cart line's item code, quantity and price as a plain value type.
 */
namespace RenleRa.InDesignIntegration.Callback
{
    /// <summary>
    /// Struct for CartLineItem containing the code (eg articlenumber), quantity and price
    /// </summary>
    internal struct CartLineItem
    {
        public string CodeItem;
        public decimal Quantity;
        public decimal Price;
    }
}
