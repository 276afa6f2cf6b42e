/*
 * Lists the sections of the project preferences INI file. Each member is paired with its section
 * text through the StringValue attribute. That text often differs from the member name in case,
 * spacing or punctuation, so code that needs the header should read the attribute rather than the
 * enum name.
 */
using Autodesk.SOLLETRO.SSA.Data;


using Autodesk.SOLLETRO.Utils;


namespace Autodesk.SOLLETRO.SSA.IO
{
    public enum INI_FILE_SECTIONS
    {
        [StringValue("Graph")]
        GRAPH,

        [StringValue("UGOption")]
        UGOPTION,

        [StringValue("ProfilePlot")]
        PROFILE_PLOT,

        [StringValue("Directories")]
        DIRECTORIES,

        [StringValue("Preferences")]
        PREFERENCES,

        [StringValue("MRU")]
        MRU,

        /// <summary>
        /// Section text can contain spaces and symbols, as here and in "Curb &amp; Gutter", so it
        /// cannot be rebuilt from the member name by swapping underscores.
        /// </summary>
        [StringValue("Display Icon")]
        DISPLAY_ICON,

        [StringValue("Defaults")]
        DEFAULTS,

        [StringValue("DefIDFequa")]
        DEF_IDFEQUA,

        [StringValue("Curb & Gutter")]
        CURB_AND_GUTTER,

        /// <summary>
        /// The case of the text differs from section to section ("RAINFALL DESIGNER",
        /// "axisplottype", "MainForm"), so each string has to be kept exactly as written here.
        /// </summary>
        [StringValue("RAINFALL DESIGNER")]
        RAINFALL_DESIGNER,

        [StringValue("axisplottype")]
        AXIS_PLOT_TYPE,

        [StringValue("GIS_OUTFALL")]
        GIS_OUTFALL,

        [StringValue("GIS_POND")]
        GIS_POND,

        [StringValue("GIS_DIVIDER")]
        GIS_DIVIDER,

        [StringValue("GIS_CHANNEL")]
        GIS_CHANNEL,

        [StringValue("GIS_PIPE")]
        GIS_PIPE,

        [StringValue("GIS_ORIFICE")]
        GIS_ORIFICE,

        [StringValue("GIS_PUMP")]
        GIS_PUMP,

        [StringValue("GIS_WEIR")]
        GIS_WEIR,

        [StringValue("GIS_OUTLET")]
        GIS_OUTLET,

        [StringValue("GIS_LINK")]
        GIS_LINK,

        [StringValue("GIS_NODE")]
        GIS_NODE,

        [StringValue("GIS_GAGE")]
        GIS_GAGE,

        [StringValue("GIS_INLET")]
        GIS_INLET,

        /// <summary>
        /// From this point the section text matches the member name exactly, but the attribute is
        /// still needed so that every member can be resolved the same way.
        /// </summary>
        [StringValue("RECORDING_OPTIONS")]
        RECORDING_OPTIONS,

        [StringValue("AVAILABLE_PIPE_SIZES")]
        AVAILABLE_PIPE_SIZES,

        [StringValue("UK_HYDROLOGY")]
        UK_HYDROLOGY,

        [StringValue("AERIAL_VIEW")]
        AERIAL_VIEW,

        [StringValue("MainForm")]
        MAIN_FORM,

        [StringValue("BrowserPanel")]
        BROWSER_PANEL,

        [StringValue("AnimatorForm")]
        ANIMATOR_FORM,

        [StringValue("Labels")]
        LABELS,
    }
}
