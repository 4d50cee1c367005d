// Stand-in for the HidLibrary package: a HID device's vendor and product IDs.
namespace HidLibrary
{
    public class HidDeviceAttributes
    {
        public int VendorId { get; }
        public int ProductId { get; }

        public HidDeviceAttributes(int vendorId, int productId)
        {
            VendorId = vendorId;
            ProductId = productId;
        }
    }
}
