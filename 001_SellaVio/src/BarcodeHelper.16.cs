namespace SellaVio
{
    public static partial class BarcodeHelper
    {
    }
}
