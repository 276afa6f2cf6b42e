/*
 * Groups five HEC1 loss parameter sets with a percent impervious value. Each nested struct sets
 * its own values in InitDefaults. HEC1LOSS.InitDefaults replaces every set with a zeroed instance
 * and then applies those values in place. Because every type here is a struct, an instance created
 * without InitDefaults holds zeros everywhere, e.g. CurveNumber 0 instead of 72.
 */
using Autodesk.SOLLETRO.Data;

namespace Autodesk.SOLLETRO.SSA.Data.Hydrology
{
    public struct HEC1LOSS
    {        
        public double PercentImperviousArea;
        public EXPONENTIAL ExponentialLoss;
        public GREEN_AMPT GreenAmptLoss;
        public HOLTAN HoltanLoss;
        public UNIFORM UniformLoss;
        public SCS_CURVE_NUMBER CurveNumberLoss;

        /// <summary>
        /// Each field is first replaced by a zeroed instance, then has InitDefaults called on the
        /// field itself. Calling it on a copy taken from the field would leave the field unchanged.
        /// </summary>
        public void InitDefaults()
        {
            this.PercentImperviousArea = 0.0;
            this.ExponentialLoss = new EXPONENTIAL();
            this.GreenAmptLoss = new GREEN_AMPT();
            this.HoltanLoss = new HOLTAN();
            this.UniformLoss = new UNIFORM();
            this.CurveNumberLoss = new SCS_CURVE_NUMBER();

            this.ExponentialLoss.InitDefaults();
            this.GreenAmptLoss.InitDefaults();
            this.HoltanLoss.InitDefaults();
            this.UniformLoss.InitDefaults();
            this.CurveNumberLoss.InitDefaults();
        }

        /// <summary>
        /// Nested structs are copied on assignment. Editing ExponentialLoss through a copied
        /// HEC1LOSS leaves the original untouched.
        /// </summary>
        public struct EXPONENTIAL
        {
                        
            public double InitialLossCoeff;
            public double InitialRainfallLoss;
            public double RainLossRate;
            public double Exponent;

            public void InitDefaults()
            {
                this.InitialLossCoeff = 0.25;
                this.InitialRainfallLoss = 0.5;
                this.RainLossRate = 1.0;
                this.Exponent = 0.7;
            }
        }

        public struct GREEN_AMPT
        {
            public double InitialLoss;            
            public double InitialDeficit;
            public double SuctionHead;            
            public double Conductivity;

            public void InitDefaults()
            {
                this.InitialLoss = 0.1;
                this.InitialDeficit = 0.5;
                this.SuctionHead = 3.5;
                this.Conductivity = 0.1;
            }
        }

        public struct HOLTAN
        {
            public double LossRate;           
            public double InfiltrationRate;
            public double InitialStorage;           
            public double Exponent;

            public void InitDefaults()
            {
                this.LossRate = 0.01;
                this.InfiltrationRate = 0.5;
                this.InitialStorage = 1.0;
                this.Exponent = 1.4;
            }
        }

        public struct SCS_CURVE_NUMBER
        {
            public double CurveNumber;           
            public double InitialAbstraction;

            public void InitDefaults()
            {
                this.CurveNumber = 72;
                this.InitialAbstraction = 0.77;
            }
        }

        public struct UNIFORM
        {
            public double InitialLoss;            
            public double UniformLoss;

            public void InitDefaults()
            {
                this.InitialLoss = 1.0;
                this.UniformLoss = 0.1;
            }
        }      
    }
}
