/*
 * Holds the records used when importing a storm drainage design: project-wide settings, per-link
 * pipe, junction and inlet values, per-link time-of-concentration sections, and a network-to-link
 * pairing. Almost every value is kept as text, with true/false options written as the tokens
 * "#TRUE#" and "#FALSE#", while the time-of-concentration sections use doubles. Each struct
 * exposes InitDefault, which overwrites its fields with fixed defaults. A fresh struct has null
 * strings until that method runs. LinkData embeds SubTOCData, and its InitDefault also resets that
 * nested record, so one call prepares a whole link.
 */
using System;
using Autodesk.SOLLETRO.SSA.STMInterop;

namespace Autodesk.SOLLETRO.SSA.STMInterop
{
    #region Structures For Import
    /// <summary>
    /// Project Data 
    /// </summary>
    struct ProjectData
    {
        /// <summary>
        /// Numeric settings such as cover, velocity, slope and pipe sizes are stored as strings, so
        /// consumers must parse them before any arithmetic.
        /// </summary>
        public string ProjectName;
        public string StHGL;
        public string MinCover;
        public string ZeroMinCoverOutfall;
        public string DesignVel;
        public string MaxSlope;
        public string MinPipeSize;
        public string MaxPipeSize;
        public string DefPipenVal;
        /// <summary>
        /// The omit flags and the other yes/no options hold "#TRUE#" or "#FALSE#" text rather than
        /// bool values, so comparisons must match that exact token.
        /// </summary>
        public string Omit21InchPipe;
        public string Omit27InchPipe;
        public string Omit33InchPipe;
        public string DesignAlignment;
        public string AllowSmallerDownPipeSize;
        public string NValueForInlet;
        public string GrateDesignDepth;
        public string CompositeC1;
        public string CompositeC2;
        public string CompositeC3;
        public string MinStartingDepth;
        public string AccumulateQS;
        public string UseInletCapturedFlows;
        public string AutoCompleteJuncLossCoieff;
        public string SupressPipeTravelTime;
        public string CheckForInletControl;
        public string CorrectEGLDiscrepancy;
        public string UsingHDS5Method;
        public string CurbOppening;
        public string MinTOC;
        public string IDFFileName;

        /// <summary>
        /// Initialize default project data
        /// </summary>
        public void InitDefault()
        {
            // Every field is overwritten here, so calling InitDefault on a populated instance
            // discards all earlier values rather than filling only the missing ones.
            this.ProjectName = @"My Project Title";
            // This default of 99.59 is the same value LinkData.InitDefault gives HGLDown, so a new
            // link's downstream HGL starts equal to the project's starting HGL.
            this.StHGL = @"99.59";
            this.MinCover = @"4";
            this.ZeroMinCoverOutfall = @"#FALSE#";
            this.DesignVel = @"3";
            this.MaxSlope = @"10";
            this.MinPipeSize = @"12";
            this.MaxPipeSize = @"96";
            this.DefPipenVal = @"0.013";
            this.Omit21InchPipe = @"#FALSE#";
            this.Omit27InchPipe = @"#FALSE#";
            this.Omit33InchPipe = @"#FALSE#";
            this.DesignAlignment = @"0";
            this.AllowSmallerDownPipeSize = @"#FALSE#";
            this.NValueForInlet = @"0.016";
            this.GrateDesignDepth = @"0.299";
            this.CompositeC1 = @"0.2";
            this.CompositeC2 = @"0.5";
            this.CompositeC3 = @"0.9";
            // Unlike its neighbours, MinStartingDepth defaults to a word rather than a number, so
            // it cannot be parsed as numeric input.
            this.MinStartingDepth = @"Normal";
            this.AccumulateQS = @"#TRUE#";
            this.UseInletCapturedFlows = @"#FALSE#";
            this.AutoCompleteJuncLossCoieff = @"#TRUE#";
            this.SupressPipeTravelTime = @"#FALSE#";
            this.CheckForInletControl = @"#FALSE#";
            this.CorrectEGLDiscrepancy = @"#FALSE#";
            this.UsingHDS5Method = @"#FALSE#";
            // CurbOppening also holds a word token, and MinTOC holds a number in text form. Both
            // use regular literals, which give the same value as verbatim ones here because
            // neither contains escapes.
            this.CurbOppening = "Horiz";
            this.MinTOC = "5";
            this.IDFFileName = @"sampleFHA.IDF";
        }

    }

    /// <summary>
    /// Link Data 
    /// </summary>
    struct LinkData
    {
        /// <summary>
        /// Like ProjectData, every link field except TOCData is a string, and numeric values must
        /// be parsed by whoever reads them.
        /// </summary>
        public string LinkID;
        public string Bearing;
        public string KnownQ;
        public string SubDrainageArea1;
        public string SubDrainageArea2;
        public string SubDrainageArea3;
        public string DrainageArea;
        public string RunoffCoeff;
        public string InletTime;
        public string LineLength;
        public string LineSlope;
        public string InvertElevDn;
        public string InvertElevUp;
        public string Rise;
        public string Span;
        public string NoOfBarrels;
        public string NVal;
        public string LineType;
        public string GroundRimElevDn;
        public string GroundRimElevUp;
        public string JuncType;
        public string JunctionLossCoieff;
        public string UserDefinedSta;
        public string GrateOpeningArea;
        public string StructShape;
        public string StructLength;
        public string StructWidth;
        public string LinePartID;
        public string LinePartDescription;
        public string JunctionPartID;
        public string JunctionPartDescription;
        public string NetworkName;
        /// <summary>
        /// Because SubTOCData is a struct, assigning or copying a LinkData copies the whole TOC
        /// record, and edits to one copy do not reach the other.
        /// </summary>
        public SubTOCData TOCData;

        /// <summary>
        /// The hydraulic grade, energy grade and velocity fields get their own defaults in
        /// InitDefault, separate from the geometry values.
        /// </summary>
        public string HGLDown;
        public string HGLUp;
        public string HGLJunct;
        public string EGLDown;
        public string EGLUp;
        public string EGLJunct;
        public string VelocityDown;
        public string VelocityUp;
        public string DownStreamInletNo;
        public string InletLength;
        public string InletThroatHeight;
        public string InletID;
        public string GrateWidth;
        public string GrateLength;
        public string KnownCapacity;
        public string GutterWidth;
        public string GutterSlope;
        public string InletCrossSlopeSW;
        public string InletCrossSlopeSX;
        public string InletSag;
        public string LocalInletDepression;
        public string GutterNVal;
        /// <summary>
        /// Initialize default link data
        /// </summary>
        public void InitDefault()
        {
            // Identifiers and descriptions start as empty strings rather than "0", so an unset
            // name reads as blank text instead of a numeric zero.
            this.NetworkName = string.Empty;
            this.LinkID = string.Empty;
            this.LinePartDescription = string.Empty;
            this.JunctionPartDescription = string.Empty;

            // Most geometry, flow and inlet values default to the text "0". DrainageArea,
            // RunoffCoeff, LinePartID and JunctionPartID are not assigned in this method, so they
            // keep their prior values, which are null on a fresh instance.
            Bearing = @"0";
            KnownQ = @"0";
            SubDrainageArea1 = @"0";
            SubDrainageArea2 = @"0";
            SubDrainageArea3 = @"0";
            // The junction loss coefficient starts at 0.75 instead of zero, and GutterNVal below
            // starts at 0.013, which matches the project's DefPipenVal default.
            JunctionLossCoieff = @"0.75";
            InletTime = @"0";
            LineLength = @"0";
            LineSlope = @"0";
            InvertElevDn = @"0";
            InvertElevUp = @"0";
            LineSlope = @"0";
            InvertElevDn = @"0";
            InvertElevUp = @"0";
            Rise = @"0";
            Span = @"0";
            NoOfBarrels = @"0";
            NVal = @"0";
            GroundRimElevDn = @"0";
            GroundRimElevUp = @"0";
            JuncType = @"0";
            // UserDefinedSta holds two comma-separated values in one string, so a reader must
            // split it on the comma to get both parts.
            UserDefinedSta = @"0,0";
            // New structures default to a shape of "Rect" measuring 4 by 4, and LineType below
            // defaults to "Cir".
            StructShape = @"Rect";
            StructLength = @"4";
            StructWidth = @"4";
            // HGLUp and HGLJunct share the same default of 102.5117, while HGLDown uses the
            // project's starting value of 99.59.
            HGLDown = @"99.59";
            HGLUp = @"102.5117";
            HGLJunct = @"102.5117";
            EGLDown = @"0";
            EGLUp = @"0";
            EGLJunct = @"0";
            VelocityDown = @"0";
            VelocityUp = @"0";
            GrateOpeningArea = @"0";
            DownStreamInletNo = @"0";
            InletLength = @"0";
            InletThroatHeight = @"0";
            GrateWidth = @"0";
            GrateLength = @"0";
            KnownCapacity = @"0";
            GutterWidth = @"0";
            GutterSlope = @"0";
            InletCrossSlopeSW = @"0";
            InletCrossSlopeSX = @"0";
            InletSag = @"0";
            LocalInletDepression = @"0";
            GutterNVal = @"0.013";
            LineType = @"Cir";
            InletID = string.Empty;

            // TOCData is a field, not a property, so this call resets the nested struct in place.
            // Through a property getter it would only change a temporary copy.
            TOCData.InitDefault();
        }

    }

    /// <summary>
    /// TOC Data for links
    /// </summary>
    struct SubTOCData
    {
        /// <summary>
        /// Sections A, B and C repeat the same twelve-member group: sheet flow roughness, length,
        /// rainfall and slope; shallow flow length, slope and surface type; and channel area,
        /// wetted value, slope, roughness and length.
        /// </summary>
        public double SecASheetRoughness;
        public double SecASheetFlowLentgh;
        public double SecASheetRainfall;
        public double SecASheetSlope;
        public double SecAShalloFlowLength;
        public double SecAShallowSlope;
        /// <summary>
        /// Within each section, only the shallow surface type is a string. All the other members
        /// are doubles that default to zero.
        /// </summary>
        public string SecAShallowSurfaceType;
        public double SecAChannelXSectionArea;
        public double SecAChannelWetParameter;
        public double SecAChannelSlope;
        public double SecAChannelRoughness;
        public double SecAChannelFowLength;
        public double SecBSheetRoughness;
        public double SecBSheetFlowLentgh;
        public double SecBSheetRainfall;
        public double SecBSheetSlope;
        public double SecBShalloFlowLength;
        public double SecBShallowSlope;
        public string SecBShallowSurfaceType;
        public double SecBChannelXSectionArea;
        public double SecBChannelWetParameter;
        public double SecBChannelSlope;
        public double SecBChannelRoughness;
        public double SecBChannelFowLength;
        public double SecCSheetRoughness;
        public double SecCSheetFlowLentgh;
        public double SecCSheetRainfall;
        public double SecCSheetSlope;
        public double SecCShalloFlowLength;
        public double SecCShallowSlope;
        public string SecCShallowSurfaceType;
        public double SecCChannelXSectionArea;
        public double SecCChannelWetParameter;
        public double SecCChannelSlope;
        public double SecCChannelRoughness;
        public double SecCChannelFowLength;

        /// <summary>
        /// Init link TOC data
        /// </summary>
        public void InitDefault()
        {
            SecASheetRoughness = 0;
            SecASheetFlowLentgh = 0;
            SecASheetRainfall = 0;
            SecASheetSlope = 0;
            SecAShalloFlowLength = 0;
            SecAShallowSlope = 0;
            // The verbatim literal with doubled quotes yields a two-character string made of two
            // double-quote marks, not an empty string, so a test against string.Empty will not
            // match this default.
            SecAShallowSurfaceType = @"""""";
            SecAChannelXSectionArea = 0;
            SecAChannelWetParameter = 0;
            SecAChannelSlope = 0;
            SecAChannelRoughness = 0;
            SecAChannelFowLength = 0;
            SecBSheetRoughness = 0;
            SecBSheetFlowLentgh = 0;
            SecBSheetRainfall = 0;
            SecBSheetSlope = 0;
            SecBShalloFlowLength = 0;
            SecBShallowSlope = 0;
            SecBShallowSurfaceType = @"""""";
            SecBChannelXSectionArea = 0;
            SecBChannelWetParameter = 0;
            SecBChannelSlope = 0;
            SecBChannelRoughness = 0;
            SecBChannelFowLength = 0;
            SecCSheetRoughness = 0;
            SecCSheetFlowLentgh = 0;
            SecCSheetRainfall = 0;
            SecCSheetSlope = 0;
            SecCShalloFlowLength = 0;
            SecCShallowSlope = 0;
            SecCShallowSurfaceType = @"""""";
            SecCChannelXSectionArea = 0;
            SecCChannelWetParameter = 0;
            SecCChannelSlope = 0;
            SecCChannelRoughness = 0;
            SecCChannelFowLength = 0;
        }
    }

    /// <summary>
    /// Network details for drainage system
    /// </summary>
    struct NetworkInfo
    {
        /// <summary>
        /// NetworkInfo pairs a network name with a link identifier, both kept as plain strings.
        /// </summary>
        public string Network;
        public string LinkID;

        /// <summary>
        /// Initialize default values
        /// </summary>
        public void InitDefault()
        {
            // Both fields reset to empty strings, so a default instance names no network and no
            // link.
            Network = string.Empty;
            LinkID = string.Empty;
        }

    }  
    #endregion
}
