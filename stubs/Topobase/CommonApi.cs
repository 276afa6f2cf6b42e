// Stand-in for Autodesk Topobase's utility-network API (Topobase.Modules.Common.API), which can't be
// had here.
using Topobase.Data;
using Topobase.Graphic;

namespace Topobase.Modules.Common.API
{
    /// <summary>
    /// A feature of a utility network.
    /// </summary>
    public class UtilityFeature
    {
        public Feature Feature { get; private set; }

        public UtilityFeature(Feature BaseFeature)
        {
            Feature = BaseFeature;
        }
    }

    /// <summary>
    /// A point feature of a utility network.
    /// </summary>
    public class UtilityPoint : UtilityFeature
    {
        public UtilityPoint(Feature BaseFeature) : base(BaseFeature)
        {
        }
    }

    /// <summary>
    /// A feature class of a utility network.
    /// </summary>
    public class UtilityFeatureClass
    {
        public FeatureClass FeatureClass { get; private set; }

        public UtilityFeatureClass(FeatureClass BaseClass)
        {
            FeatureClass = BaseClass;
        }

        /// <summary>
        /// The feature as a utility feature: a UtilityPoint when its geometry is a point.
        /// </summary>
        public UtilityFeature GetUtilityFeature(Feature BaseFeature)
        {
            if (BaseFeature.Geometry is Point)
                return new UtilityPoint(BaseFeature);
            return new UtilityFeature(BaseFeature);
        }
    }

    /// <summary>
    /// Gives the utility feature class of a feature.
    /// </summary>
    public static class UtilityFeatureClassFactory
    {
        /// <summary>
        /// The utility class of the feature's class, or null when the feature belongs to no class.
        /// </summary>
        public static UtilityFeatureClass GetInstance(Feature BaseFeature)
        {
            if (BaseFeature.FeatureClass == null)
                return null;
            return new UtilityFeatureClass(BaseFeature.FeatureClass);
        }
    }
}
