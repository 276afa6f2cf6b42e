/*
 * Copies cross-section data from already-split INP lines onto hydraulic objects, reads report
 * switches into the project options, and writes a whole document to an INP file. GetLinkShapeProps
 * handles pipes, open channels and culverts, and GetNodeShapeProps handles orifices and weirs. In
 * both, index 1 of the token array picks the shape and the following tokens fill a double array
 * passed to SetShape. The CUSTOM and IRREGULAR shapes look up curves and irregular cross-sections
 * by label in the document, so those collections must be loaded before these lines are read. Write
 * stores the two writing modes in instance fields and then hands a StreamWriter to
 * WriteSSAEntities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Threading;

using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.Utils;

using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes;
using Autodesk.SOLLETRO.SSA.Data.Others;
using Autodesk.SOLLETRO.SSA.IO.INP;

namespace Autodesk.SOLLETRO.SSA.IO
{
    public partial class InpAccess
    {
        #region SSAMODEL CONFIGURATION INPUT FILE EXTENSION

        /// <summary>
        /// Sets the Pipe/Channel/Culvert Shape Properies
        /// </summary>
        /// <param name="CurrDoc">SSA Document</param>
        /// <param name="CurrLink">Link</param>
        /// <param name="ArrSplitStrs">Array String</param>
        private void GetLinkShapeProps(SSADocument CurrDoc, SSALink CurrLink, string[] ArrSplitStrs)
        {
            // The link's own Type picks the branch. If it is none of the three conveyance types
            // handled here, the method returns without touching the link.
            switch (CurrLink.Type)
            {//暗渠、開管、カルバートのいづれか
                case CONVEYANCE_TYPE.PIPE:
                    // The 'as' cast gives null if the object is not really a Pipe, and the next
                    // line would then throw. Type and runtime class must therefore agree.
                    Pipe CurrPipe = CurrLink as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.Pipe;
                    // The barrel count always comes from index 6, whatever the shape, so every
                    // line passed in needs at least seven tokens or this throws
                    // IndexOutOfRangeException.
                    CurrPipe.NumberOfBarrels = ArrSplitStrs[6].ToIntDef(0);

                    //暗？
                    switch (ArrSplitStrs[1].Trim())
                    {
                        // The keyword at index 1 is trimmed and then matched case-sensitively. A
                        // keyword not listed here skips SetShape entirely, and only the barrel
                        // count set above is changed.
                        case "ARCH":
                            double[] arrDbl = new double[2];
                            // Two-value shapes take index 2 into slot 0 and index 3 into slot 1.
                            // For example, tokens "ARCH 3.0 4.5" give SetShape(ARCH, {3.0, 4.5}).
                            arrDbl[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            arrDbl[1] = ArrSplitStrs[3].ToDoubleDef(0);
                            CurrPipe.SetShape(PIPE_SHAPE_TYPE.ARCH, arrDbl);
                            break;
                        case "BASKETHANDLE":
                            double[] arrBasket = new double[1];
                            arrBasket[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            CurrPipe.SetShape(PIPE_SHAPE_TYPE.BASKET_HANDLE, arrBasket);
                            break;
                        case "CATENARY":
                            double[] arrCateno = new double[1];
                            arrCateno[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            CurrPipe.SetShape(PIPE_SHAPE_TYPE.CATENARY, arrCateno);
                            break;
                        case "CIRCULAR":
                            double[] arrCicular = new double[1];
                            arrCicular[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            CurrPipe.SetShape(PIPE_SHAPE_TYPE.CIRCULAR, arrCicular);
                            break;
                        // The INP keyword FORCE_MAIN maps to CIRCULAR_FORCE_MAIN and carries two
                        // values, unlike plain CIRCULAR, which carries one.
                        case "FORCE_MAIN":
                            double[] arrCircular = new double[2];
                            arrCircular[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            arrCircular[1] = ArrSplitStrs[3].ToDoubleDef(0);
                            CurrPipe.SetShape(PIPE_SHAPE_TYPE.CIRCULAR_FORCE_MAIN, arrCircular);
                            break;
                        case "CUSTOM":
                            Curve CurrCurve = null;
                            double[] arrDble = new double[2];
                            // For CUSTOM, the curve label sits at index 3 and a numeric value at
                            // index 2, so the array order is reversed relative to the tokens. Slot
                            // 0 takes the curve's EntityHandle and slot 1 the number. For "CUSTOM
                            // 2.0 C1", a found curve C1 gives {handle, 2.0}. If no curve matches,
                            // slot 0 stays 0 and SetShape is still called.
                            if (CurrDoc.Curves.GetCurve(CURVE_SEARCH_ON.ON_LABEL, ArrSplitStrs[3].ToString()) != null)
                            {
                                CurrCurve = CurrDoc.Curves.GetCurve(CURVE_SEARCH_ON.ON_LABEL, ArrSplitStrs[3].ToString());
                                arrDble[0] = CurrCurve.EntityHandle;
                            }
                            // This value is read whether or not the curve lookup succeeded.
                            arrDble[1] = ArrSplitStrs[2].ToDoubleDef(0);
                            CurrPipe.SetShape(PIPE_SHAPE_TYPE.CUSTOM_GEOMETRY, arrDble);
                            break;
                        case "EGG":
                            double[] arrEgg = new double[1];
                            arrEgg[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            CurrPipe.SetShape(PIPE_SHAPE_TYPE.EGG, arrEgg);
                            break;
                        case "FILLED_CIRCULAR":
                            double[] arrFilCircular = new double[2];
                            arrFilCircular[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            arrFilCircular[1] = ArrSplitStrs[3].ToDoubleDef(0);
                            CurrPipe.SetShape(PIPE_SHAPE_TYPE.FILLED_CIRCULAR, arrFilCircular);
                            break;
                        case "GOTHIC":
                            double[] arrGot = new double[1];
                            arrGot[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            CurrPipe.SetShape(PIPE_SHAPE_TYPE.GOTHIC, arrGot);
                            break;
                        case "HORIZ_ELLIPSE":
                            double[] arrHorEllipse = new double[2];
                            arrHorEllipse[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            arrHorEllipse[1] = ArrSplitStrs[3].ToDoubleDef(0);
                            CurrPipe.SetShape(PIPE_SHAPE_TYPE.HORIZONTAL_ELLIPSE, arrHorEllipse);
                            break;
                        case "HORSESHOE":
                            double[] arrhor = new double[1];
                            arrhor[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            CurrPipe.SetShape(PIPE_SHAPE_TYPE.HORSE_SHOE, arrhor);
                            break;
                        case "MODBASKETHANDLE":
                            double[] arrmod = new double[2];
                            arrmod[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            arrmod[1] = ArrSplitStrs[3].ToDoubleDef(0);
                            CurrPipe.SetShape(PIPE_SHAPE_TYPE.MODIFIED_BASKET_HANDLE, arrmod);
                            break;
                        case "RECT_CLOSED":
                            double[] arrClosed = new double[2];
                            arrClosed[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            arrClosed[1] = ArrSplitStrs[3].ToDoubleDef(0);
                            CurrPipe.SetShape(PIPE_SHAPE_TYPE.RECTANGULAR, arrClosed);
                            break;
                        case "RECT_ROUND":
                            // Three-value shapes read indices 2, 3 and 4 in order. For example,
                            // "RECT_ROUND 2 3 0.5" gives {2, 3, 0.5}.
                            double[] arrRound = new double[3];
                            arrRound[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            arrRound[1] = ArrSplitStrs[3].ToDoubleDef(0);
                            arrRound[2] = ArrSplitStrs[4].ToDoubleDef(0);
                            CurrPipe.SetShape(PIPE_SHAPE_TYPE.RECTANGULAR_AND_CIRCULAR, arrRound);
                            break;
                        case "RECT_TRIANGULAR":
                            double[] arrTri = new double[3];
                            arrTri[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            arrTri[1] = ArrSplitStrs[3].ToDoubleDef(0);
                            arrTri[2] = ArrSplitStrs[4].ToDoubleDef(0);
                            CurrPipe.SetShape(PIPE_SHAPE_TYPE.RECTANGULAR_AND_TRIANGULAR, arrTri);
                            break;
                        case "SEMICIRCULAR":
                            double[] arrSemiCir = new double[1];
                            arrSemiCir[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            CurrPipe.SetShape(PIPE_SHAPE_TYPE.SEMI_CIRCULAR, arrSemiCir);
                            break;
                        case "SEMIELLIPTICAL":
                            double[] arrsem = new double[1];
                            arrsem[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            CurrPipe.SetShape(PIPE_SHAPE_TYPE.SEMI_ELLIPTICAL, arrsem);
                            break;
                        case "VERT_ELLIPSE":
                            double[] arrvert = new double[2];
                            arrvert[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            arrvert[1] = ArrSplitStrs[3].ToDoubleDef(0);
                            CurrPipe.SetShape(PIPE_SHAPE_TYPE.VERTICAL_ELLIPSE, arrvert);
                            break;
                    }
                    break;
                //開
                case CONVEYANCE_TYPE.OPEN_CHANNEL:

                    // Same cast rule as for pipes: the runtime object must be an OpenChannel or
                    // the barrel assignment below throws.
                    OpenChannel CurrOpenChan = CurrLink as OpenChannel;
                    double[] arrFround = new double[4];
                    CurrOpenChan.NumberOfBarrels = ArrSplitStrs[6].ToIntDef(0);
                    
                    switch (ArrSplitStrs[1].Trim())
                    {
                        case "IRREGULAR":
                            IrregularXSect CurrIrregular = null;
                            // IRREGULAR reads a cross-section label from index 2 instead of a
                            // number. The lookup is by label, and if no cross-section matches,
                            // SetShape is never called and the channel keeps its previous shape.
                            if (CurrDoc.IrregularXSectList.GetIrregularXSect(IRREGULARXSECT_SEARCH_ON.ON_LABEL, ArrSplitStrs[2].Trim()) != null)
                            {
                                CurrIrregular = CurrDoc.IrregularXSectList.GetIrregularXSect(IRREGULARXSECT_SEARCH_ON.ON_LABEL, ArrSplitStrs[2].Trim()) as IrregularXSect;
                            }
                            if (CurrIrregular != null)
                            {
                                arrFround[0] = ArrSplitStrs[3].ToDoubleDef(0);
                                arrFround[1] = ArrSplitStrs[4].ToDoubleDef(0);
                                arrFround[2] = ArrSplitStrs[5].ToDoubleDef(0);
                                // Only the irregular section's EntityHandle is passed to SetShape,
                                // as a one-element array. The geometry comes from the referenced
                                // cross-section, not from the tokens.
                                CurrOpenChan.SetShape(OPEN_CHANNEL_SHAPE_TYPE.IRREGULAR_CROSS_SECTION, new double[] { CurrIrregular.EntityHandle });
                            }
                            break;
                        case "PARABOLIC":
                            double[] arrPara = new double[2];
                            arrPara[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            arrPara[1] = ArrSplitStrs[3].ToDoubleDef(0);
                            CurrOpenChan.SetShape(OPEN_CHANNEL_SHAPE_TYPE.PARABOLIC, arrPara);
                            break;
                        case "POWER":
                            double[] arrFilled = new double[3];
                            arrFilled[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            arrFilled[1] = ArrSplitStrs[3].ToDoubleDef(0);
                            arrFilled[2] = ArrSplitStrs[4].ToDoubleDef(0);
                            CurrOpenChan.SetShape(OPEN_CHANNEL_SHAPE_TYPE.POWER, arrFilled);
                            break;
                        case "RECT_OPEN":
                            double[] arrSem = new double[2];
                            arrSem[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            arrSem[1] = ArrSplitStrs[3].ToDoubleDef(0);
                            CurrOpenChan.SetShape(OPEN_CHANNEL_SHAPE_TYPE.RECTANGULAR, arrSem);
                            break;
                        case "TRAPEZOIDAL":
                            // Trapezoidal is the only four-value shape here, using indices 2 to 5.
                            // For example, "TRAPEZOIDAL 2 4 1 1" gives {2, 4, 1, 1}.
                            double[] arrTra = new double[4];
                            arrTra[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            arrTra[1] = ArrSplitStrs[3].ToDoubleDef(0);
                            arrTra[2] = ArrSplitStrs[4].ToDoubleDef(0);
                            arrTra[3] = ArrSplitStrs[5].ToDoubleDef(0);
                            CurrOpenChan.SetShape(OPEN_CHANNEL_SHAPE_TYPE.TRAPEZOIDAL, arrTra);
                            break;
                        case "TRIANGULAR":
                            double[] arrTrg = new double[2];
                            arrTrg[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            arrTrg[1] = ArrSplitStrs[3].ToDoubleDef(0);
                            CurrOpenChan.SetShape(OPEN_CHANNEL_SHAPE_TYPE.TRIANGULAR, arrTrg);
                            break;
                    }
                    break;

                case CONVEYANCE_TYPE.CULVERT:
                     // The runtime object must be a Culvert, or the barrel count assignment throws
                     // on a null reference.
                     Culvert CurrCulvert = CurrLink as Culvert;
                    CurrCulvert.NumberOfBarrels = ArrSplitStrs[6].ToIntDef(0);
                    switch (ArrSplitStrs[1].Trim())
                    {
                        case "ARCH":
                            double[] arrArch = new double[2];
                            arrArch[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            arrArch[1] = ArrSplitStrs[3].ToDoubleDef(0);
                            CurrCulvert.SetShape(CULVERT_SHAPE_TYPE.ARCH, arrArch);
                            break;
                        case "PIPE_ARCH":
                            double[] arrCircular = new double[2];
                            arrCircular[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            arrCircular[1] = ArrSplitStrs[3].ToDoubleDef(0);
                            CurrCulvert.SetShape(CULVERT_SHAPE_TYPE.PIPE_ARCH, arrCircular);
                            break;
                        // The INP keyword RECT_CLOSED becomes the culvert's BOX shape type, while
                        // the same keyword on a pipe becomes RECTANGULAR.
                        case "RECT_CLOSED":
                            double[] arrClosed = new double[2];
                            arrClosed[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            arrClosed[1] = ArrSplitStrs[3].ToDoubleDef(0);
                            CurrCulvert.SetShape(CULVERT_SHAPE_TYPE.BOX, arrClosed);
                            break;
                        case "CIRCULAR":
                            double[] arrFilCircular = new double[1];
                            arrFilCircular[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            CurrCulvert.SetShape(CULVERT_SHAPE_TYPE.CIRCULAR, arrFilCircular);
                            break;
                        case "HORIZ_ELLIPSE":
                            double[] arrGot = new double[2];
                            arrGot[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            arrGot[1] = ArrSplitStrs[3].ToDoubleDef(0);
                            CurrCulvert.SetShape(CULVERT_SHAPE_TYPE.HORIZONTAL_ELLIPSE, arrGot);
                            break;
                        case "VERT_ELLIPSE":
                            double[] arrt = new double[2];
                            arrt[0] = ArrSplitStrs[2].ToDoubleDef(0);
                            arrt[1] = ArrSplitStrs[3].ToDoubleDef(0);
                            CurrCulvert.SetShape(CULVERT_SHAPE_TYPE.VERTICAL_ELLIPSE, arrt);
                            break;
                    }
                    break;
            }
        }
        /// <summary>
        /// Sets the Node Shape Properties
        /// </summary>
        /// <param name="CurrDoc">SSA Document</param>
        /// <param name="CurrControlNode">Node</param>
        /// <param name="ArrSplitStrs">Array</param>
        private void GetNodeShapeProps(SSADocument CurrDoc, ControlNode CurrControlNode, string[] ArrSplitStrs)
        {
            double[] arrDbl = null;
            try
            {
                // Only orifices and weirs are handled. Any other control node type passes through
                // unchanged, and no barrel count is read for nodes.
                switch (CurrControlNode.ControlNodeType)
                {
                    case CONTROL_NODE_TYPE.ORIFICE:
                        Orifice CurrOrifice = CurrControlNode as Orifice;
                        // Shape keywords are trimmed and matched case-sensitively. An unlisted
                        // keyword leaves the node's shape as it was.
                        switch (ArrSplitStrs[1].Trim())
                        {
                            case "CIRCULAR":
                                double[] circular = new double[1];
                                circular[0] = ArrSplitStrs[2].ToDoubleDef(0);
                                CurrOrifice.SetShape(ORIFICE_SHAPE_TYPE.CIRCULAR, circular);
                                break;
                            case "RECT_OPEN":
                                double[] rectOpen = new double[2];
                                rectOpen[0] = ArrSplitStrs[2].ToDoubleDef(0);
                                rectOpen[1] = ArrSplitStrs[3].ToDoubleDef(0);
                                CurrOrifice.SetShape(ORIFICE_SHAPE_TYPE.RECTANGULAR, rectOpen);
                                break;
                            // RECT_CLOSED and RECT_OPEN both produce
                            // ORIFICE_SHAPE_TYPE.RECTANGULAR with the same two values from indices
                            // 2 and 3.
                            case "RECT_CLOSED":
                                double[] rectClosed = new double[2];
                                rectClosed[0] = ArrSplitStrs[2].ToDoubleDef(0);
                                rectClosed[1] = ArrSplitStrs[3].ToDoubleDef(0);
                                CurrOrifice.SetShape(ORIFICE_SHAPE_TYPE.RECTANGULAR, rectClosed);
                                break;
                        }
                        break;
                    case CONTROL_NODE_TYPE.WEIR:
                        // A non-Weir object here gives null from the cast, and any matched case
                        // then throws a NullReferenceException.
                        Weir CurrWeir = CurrControlNode as Weir;
                        switch (ArrSplitStrs[1].Trim())
                        {
                            case "RECT_OPEN":
                                double[] rectOpen = new double[2];
                                rectOpen[0] = ArrSplitStrs[2].ToDoubleDef(0);
                                rectOpen[1] = ArrSplitStrs[3].ToDoubleDef(0);
                                CurrWeir.SetShape(WEIR_TYPE.RECTANGULAR, rectOpen);
                                break;
                            case "TRAPEZOIDAL":
                                double[] tra = new double[4];
                                tra[0] = ArrSplitStrs[2].ToDoubleDef(0);
                                tra[1] = ArrSplitStrs[3].ToDoubleDef(0);
                                tra[2] = ArrSplitStrs[4].ToDoubleDef(0);
                                tra[3] = ArrSplitStrs[5].ToDoubleDef(0);
                                CurrWeir.SetShape(WEIR_TYPE.TRAPEZOIDAL, tra);
                                break;
                            case "TRIANGULAR":
                                double[] tri = new double[2];
                                tri[0] = ArrSplitStrs[2].ToDoubleDef(0);
                                tri[1] = ArrSplitStrs[3].ToDoubleDef(0);
                                // The INP keyword TRIANGULAR is stored as the weir type V_NOTCH,
                                // with two values from indices 2 and 3.
                                CurrWeir.SetShape(WEIR_TYPE.V_NOTCH, tri);
                                break;
                        }
                        break;
                }
            }
            catch
            {
                // A bare throw rethrows the original exception with its stack trace intact, so
                // callers see exactly what failed inside SetShape or the conversions.
                throw;
            }
        }
        /// <summary>
        /// Imports the Report Data from Input Block
        /// </summary>
        /// <param name="CurrDoc">SSA Document</param>
        /// <param name="ListData">Holds Section Parameters</param>
        private void ImportReport(SSADocument CurrDoc, List<InpAccess.SECTION_PARAMETERS> ListData)
        {
            
            // Tokens are separated by single spaces only. Because of RemoveEmptyEntries, runs of
            // spaces collapse, but tabs stay inside tokens.
            string[] sepDel = new string[] { " " };
            string[] arrSplit = null;
            string Type = string.Empty;    
            string Comment = string.Empty;
            try
            {
                foreach (InpAccess.SECTION_PARAMETERS sectionParam in ListData)
                {
                    // For example, "INPUT  YES" splits to ["INPUT", "YES"]. A blank line gives an
                    // empty array and is skipped by the length check.
                    arrSplit = sectionParam.Line.Split(sepDel, StringSplitOptions.RemoveEmptyEntries);
                    
                    if (arrSplit.Length > 0)
                    {
                        Type = arrSplit[0];
                        if (arrSplit.Length > 1)
                        {
                            // Only the second token is kept as the value. Any further tokens on
                            // the line are ignored.
                            Comment = arrSplit[1];   
                        }
                        
                        // Enum.IsDefined with a string matches enum names exactly and
                        // case-sensitively, so unknown or lower-case tags are skipped instead of
                        // making Enum.Parse throw.
                        if (!Enum.IsDefined(typeof(INP_OPTION_TAGS), Type))
                            continue;
                        INP_OPTION_TAGS CurrTag = (INP_OPTION_TAGS)Enum.Parse(typeof(INP_OPTION_TAGS), Type);

                        // Only INPUT and CONTROLS change anything. Other defined tags pass through
                        // the switch with no effect.
                        switch (CurrTag)
                        {
                            case INP_OPTION_TAGS.INPUT:
                                // Only the exact upper-case string "YES" gives true, so "yes",
                                // "NO" or anything else stores false.
                                CurrDoc.ProjectOptions.IsIncInputInOutputInOutRep = ((Comment == "YES") ? true : false);
                                break;
                            case INP_OPTION_TAGS.CONTROLS:
                                CurrDoc.ProjectOptions.IsIncControlActionInOutRep = ((Comment == "YES") ? true : false);
                                break;
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region SAVE

        /// <summary>
        /// Writes the InputBlock Data
        /// </summary>
        /// <param name="CurrDoc">SSA Document</param>
        /// <param name="InpFilepath">Input File path</param>
        /// <param name="WritingMode">Writing mode</param>
        /// <param name="SectionWritingMode">Section Writing mode</param>
        /// <returns>File Write enum values</returns>
        public WRITE_ERROR_CODES Write(SSADocument CurrDoc, string InpFilepath, INP.WRITING_MODE WritingMode, AINP.SECTION_WRITING_MODE SectionWritingMode)
        {
            StreamWriter xs = null;
            string OutLine = string.Empty;
            try
            {
                // The thread culture is set before any text is produced, so the numbers written by
                // WriteSSAEntities use that culture's formatting, not the caller's.
                Autodesk.SOLLETRO.SSA.Data.Utils.SetThreadCulture(Thread.CurrentThread);

                // The modes are stored before the null check and the file work, so they change
                // even when the method returns EMPTY_DOCUMENT. Anything reading these fields
                // during WriteSSAEntities sees this call's values.
                m_WritingMode = WritingMode;
                m_SectionWritingMode = SectionWritingMode;

                // A null document returns at once, before any directory is created or any existing
                // file is deleted.
                if (CurrDoc == null)
                {
                    return WRITE_ERROR_CODES.EMPTY_DOCUMENT;
                }

                // Missing parent directories are created, including nested ones, because
                // Directory.CreateDirectory builds the whole path.
                if (!Directory.Exists(Path.GetDirectoryName(InpFilepath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(InpFilepath));
                }

                // Any existing file is deleted first, so the output never mixes with earlier
                // content. If the delete fails, the exception escapes, since there is no catch.
                if (File.Exists(InpFilepath))
                {
                    File.Delete(InpFilepath);
                }

                // Encoding.Default is the platform's default encoding, not a fixed one. The writer
                // is then filled by WriteSSAEntities, and any exception it throws propagates to
                // the caller after the finally block.
                xs = new StreamWriter(InpFilepath, false, Encoding.Default);

                //write input block
                WriteSSAEntities(CurrDoc, xs);// only this section is there

            }

            finally
            {

                // Closing in finally flushes buffered text and releases the file handle even when
                // writing throws. The null check covers failures before the writer was created.
                if (xs != null)
                {
                    xs.Close();
                }
            }
            // SUCCESS is returned whenever no exception escaped. Failures are reported by
            // exceptions rather than by other codes, except the null-document case.
            return WRITE_ERROR_CODES.SUCCESS;
        }
        #endregion

    }
}
