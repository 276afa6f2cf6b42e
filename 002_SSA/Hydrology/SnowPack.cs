/*
 * Holds snow-pack settings: scalar removal and transfer values, a subbasin handle and three
 * SNOWPACKPARAMS records for plowable, impervious and pervious surfaces. A new SnowPack gets its
 * values from its private InitDefaults, which creates each parameter record and then runs the
 * struct's own InitDefaults on it. Copies come from either the copy constructor or Clone, and both
 * copy the same twelve fields. Because SNOWPACKPARAMS is a struct, each copy gets its own
 * parameter records rather than shared ones.
 */
using Autodesk.SOLLETRO.Data;
using System;

namespace Autodesk.SOLLETRO.SSA.Data.Hydrology
{
    /// <summary>
    /// A value type, so assigning it copies every field. A record fetched through a SnowPack
    /// property is therefore a copy: change it, then assign it back, or the edit is lost.
    /// </summary>
    public struct SNOWPACKPARAMS
    {
        public System.Double Melting_Coeff;
        public System.Double Max_Melting_Coeff;
        public System.Double Base_Temp;
        public System.Double Free_Water_Capacity;
        public System.Double Initial_Snow_Depth;
        public System.Double Initial_Free_Water;
        public System.Double Full_Cover_Depth;

        /// <summary>
        /// new SNOWPACKPARAMS() leaves every field at zero, so this must be called to get usable
        /// defaults. It mutates the instance in place, so it only takes effect when called on a
        /// variable or field, not on a property's returned copy.
        /// </summary>
        public void InitDefaults()
        {
            // Both coefficients start at 0.001, so by default the minimum and maximum values are
            // equal.
            Melting_Coeff = 0.001;
            Max_Melting_Coeff = 0.001;
            Base_Temp = 32.0;
            Free_Water_Capacity = .1;
            // Initial snow depth and free water both start at zero.
            Initial_Free_Water = 0.0;
            Full_Cover_Depth = 1;
            Initial_Snow_Depth = 0.0;
        }
    }
    /// <summary>
    /// Every field added here must also be set in InitDefaults, the copy constructor and Clone, or
    /// copies and new objects will drop it.
    /// </summary>
    public class SnowPack : SOLLETROObject, System.ICloneable
    {
        private System.String m_Description;
        private System.Double m_SnowRemovalDepth;
        private System.Double m_TransferWaterShed;
        private System.Double m_TransferImpervious;
        private System.Double m_TransferPervious;
        private System.Double m_ConvertedMelt;
        private System.Double m_AnotherSubbasin;
        private System.Int64 m_SubbasinHandle;
        private System.Double m_Impervious_Plowable_Area;
        /// <summary>
        /// Three independent parameter sets. InitDefaults gives all three the same starting values.
        /// </summary>
        private SNOWPACKPARAMS m_PlowableParameters;
        private SNOWPACKPARAMS m_ImperviousParameters;
        private SNOWPACKPARAMS m_PerviousParameters;

        /// <summary>
        /// Builds an object holding only default values by way of InitDefaults.
        /// </summary>
        public SnowPack()
        {
            InitDefaults();
        }

        /// <summary>
        /// Does not call InitDefaults. Every field is taken from ObjToCopy, and the base-class
        /// state is copied by the base copy constructor.
        /// </summary>
        public SnowPack(SnowPack ObjToCopy) : base((SOLLETROObject)ObjToCopy)
        {
            m_Description = ObjToCopy.Description;
            m_SnowRemovalDepth = ObjToCopy.SnowRemovalDepth;
            m_TransferWaterShed = ObjToCopy.TransferWaterShed;
            m_TransferImpervious = ObjToCopy.TransferImpervious;
            m_TransferPervious = ObjToCopy.TransferPervious;
            m_ConvertedMelt = ObjToCopy.ConvertedMelt;
            m_AnotherSubbasin = ObjToCopy.AnotherSubbasin;
            m_Impervious_Plowable_Area = ObjToCopy.m_Impervious_Plowable_Area;
            // These assignments copy the struct records by value, so edits to the copy's
            // parameters never reach ObjToCopy.
            m_PlowableParameters = ObjToCopy.PlowableParameters;
            m_ImperviousParameters = ObjToCopy.ImperviousParameters;
            m_PerviousParameters = ObjToCopy.PerviousParameters;
            m_SubbasinHandle = ObjToCopy.SubbasinHandle;
        }
        public System.String Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }
        public System.Double SnowRemovalDepth
        {
            get { return m_SnowRemovalDepth; }
            set { m_SnowRemovalDepth = value; }
        }
        public System.Double TransferWaterShed
        {
            get { return m_TransferWaterShed; }
            set { m_TransferWaterShed = value; }
        }
        public System.Double TransferImpervious
        {
            get { return m_TransferImpervious; }
            set { m_TransferImpervious = value; }
        }
        public System.Double TransferPervious
        {
            get { return m_TransferPervious; }
            set { m_TransferPervious = value; }
        }
        public System.Double ConvertedMelt
        {
            get { return m_ConvertedMelt; }
            set { m_ConvertedMelt = value; }
        }
        public System.Double AnotherSubbasin
        {
            get { return m_AnotherSubbasin; }
            set { m_AnotherSubbasin = value; }
        }
        public System.Double Impervious_Plowable_Area
        {
            get { return m_Impervious_Plowable_Area; }
            set { m_Impervious_Plowable_Area = value; }
        }
        public SNOWPACKPARAMS PlowableParameters
        {
            get { return m_PlowableParameters; }
            set { m_PlowableParameters = value; }
        }
        public SNOWPACKPARAMS ImperviousParameters
        {
            get { return m_ImperviousParameters; }
            set { m_ImperviousParameters = value; }
        }
        public SNOWPACKPARAMS PerviousParameters
        {
            get { return m_PerviousParameters; }
            set { m_PerviousParameters = value; }
        }
        public System.Int64 SubbasinHandle
        {
            get { return m_SubbasinHandle; }
            set { m_SubbasinHandle = value; }
        }

        /// <summary>
        /// Private and called only from the parameterless constructor. SnowRemovalDepth defaults to
        /// 1, while every transfer and area value starts at 0.
        /// </summary>
        void InitDefaults()
        {
            m_Description = string.Empty;
            m_SnowRemovalDepth = 1;
            m_TransferWaterShed = 0;
            m_TransferImpervious = 0;
            m_TransferPervious = 0;
            m_ConvertedMelt = 0;
            m_AnotherSubbasin = 0;
            m_Impervious_Plowable_Area = 0;
            m_PlowableParameters = new SNOWPACKPARAMS();
            m_ImperviousParameters = new SNOWPACKPARAMS();
            m_PerviousParameters = new SNOWPACKPARAMS();
            // Must follow the assignments above, because InitDefaults changes the records stored
            // in these fields in place.
            m_ImperviousParameters.InitDefaults();
            m_PlowableParameters.InitDefaults();
            m_PerviousParameters.InitDefaults();
        }
        /// <summary>
        /// Runs the default constructor first, so any field not assigned below keeps its default
        /// value instead of the source's.
        /// </summary>
        public object Clone()
        {
            SnowPack SPack = new SnowPack();
            SPack.CopyProperties((SOLLETROObject)this);
            // EntityHandle is assigned explicitly after CopyProperties so the clone carries this
            // object's handle.
            SPack.EntityHandle = this.EntityHandle;
            SPack.Description = this.m_Description;
            SPack.SnowRemovalDepth = this.m_SnowRemovalDepth;
            SPack.TransferWaterShed = this.m_TransferWaterShed;
            SPack.TransferImpervious = this.m_TransferImpervious;
            SPack.TransferPervious = this.m_TransferPervious;
            SPack.ConvertedMelt = this.m_ConvertedMelt;
            SPack.AnotherSubbasin = this.m_AnotherSubbasin;
            SPack.Impervious_Plowable_Area = this.m_Impervious_Plowable_Area;
            // These are struct copies, so the clone's parameter records are independent of this
            // object's.
            SPack.PlowableParameters = this.m_PlowableParameters;
            SPack.ImperviousParameters = this.m_ImperviousParameters;
            SPack.PerviousParameters = this.m_PerviousParameters;
            SPack.SubbasinHandle = this.m_SubbasinHandle;

            return SPack;
        }
    }
}
