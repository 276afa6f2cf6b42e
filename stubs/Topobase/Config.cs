// Stand-in for Autodesk Topobase's product registration (Topobase.Config, Topobase.Utilities),
// which can't be had here.
namespace Topobase.Config
{
    /// <summary>
    /// Topobase products a client can run as.
    /// </summary>
    public enum Product
    {
        Solution2008
    }
}

namespace Topobase.Utilities
{
    /// <summary>
    /// The product the running client registered as.
    /// </summary>
    public static class ProductInfo
    {
        private static Topobase.Config.Product m_CurrentlyRunningProduct;

        public static void SetCurrentlyRunningProduct(Topobase.Config.Product RunningProduct)
        {
            m_CurrentlyRunningProduct = RunningProduct;
        }
    }
}
