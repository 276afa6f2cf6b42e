/*
 * Turns parsed INP section lines into storage nodes, divider inlets, pumps, orifices, weirs and
 * outlets, and adds them to an SSADocument. Each method splits each SECTION_PARAMETERS line on
 * spaces and skips lines with no tokens. For every other line it creates one entity, takes the
 * document's next handle, copies the line's description and fills fields from token positions
 * given by the INP_*_PROPERTIES enums. It then adds the entity to CurrDoc.Nodes or
 * CurrDoc.ControlNodes. Pumps, orifices, weirs and outlets find their end nodes by label through
 * CurrDoc.GetNode, and storage nodes, pumps and outlets find curves by label through
 * CurrDoc.Curves, so those nodes and curves have to be in the document before these methods run.
 * Any parse or index error ends the import with an exception, and entities added before it stay in
 * the document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Others;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.Utils;
using Autodesk.SOLLETRO.SSA.IO.INP;

namespace Autodesk.SOLLETRO.SSA.IO
{
    /// <summary>
    /// This class is to access Inp File
    /// </summary>
    public partial class InpAccess 
    {
        /// <summary>
        /// This function is to import hydraulic storage node from the saved inp file 
        /// </summary>
        void ImportStorageNode(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            // Reassigned on every non-blank line, so each node added to the document is a separate
            // instance.
            Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.StorageNode StorangeNode = null;
            // Split on a single space with RemoveEmptyEntries, so runs of spaces collapse: "ST1
            // 100.5  12" gives three tokens. Tabs are not separators.
            string[] splitter = { " " };
            string[] Linedata = null;
            string ShapeCurveHandle = string.Empty;
            int StorageType = 0;
            Curve ShapeCurve = null;
            try
            {
                foreach (SECTION_PARAMETERS Data in ListData)
                {
                    // Token positions, not names, decide which field each value goes to, so the
                    // INP_STORAGENODE_PROPERTIES values must match the column order of the
                    // section.
                    Linedata = Data.Line.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

                    // Only an empty or all-space line yields zero tokens and is skipped. A shorter
                    // but non-empty line still goes through and fails with an
                    // IndexOutOfRangeException on the first missing column.
                    if (Linedata.Length > 0)
                    {
                        StorangeNode = new Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.StorageNode();

                        // A handle is drawn for every imported line before any parsing that might
                        // throw, so a failing line can still use up a handle.
                        StorangeNode.EntityHandle = CurrDoc.GetNextHandle();
                        StorangeNode.Description = Data.Description;

                        StorangeNode.Label = Convert.ToString(Linedata[(int)INP_STORAGENODE_PROPERTIES.LABEL]);
                        // Rim elevation and initial water surface on the next two lines are
                        // absolute values made by adding the file's depths to this invert. For
                        // example, invert 100.0 with max depth 8 and initial depth 2 gives rim
                        // 108.0 and initial WSEL 102.0.
                        StorangeNode.InvertElevation = Convert.ToDouble(Linedata[(int)INP_STORAGENODE_PROPERTIES.INVERT_ELEVATION].ToDoubleDef(0));
                        (StorangeNode as SOLLETRO.SSA.Data.Hydraulics.Nodes.SSANode).RimElevation = ((StorangeNode as Node).InvertElevation + Linedata[(int)INP_STORAGENODE_PROPERTIES.MAX_DEPTH].ToDoubleDef(0));
                        (StorangeNode as SOLLETRO.SSA.Data.Hydraulics.Nodes.SSANode).IntialWSEL = ((StorangeNode as Node).InvertElevation + Linedata[(int)INP_STORAGENODE_PROPERTIES.INITIAL_DEPTH].ToDoubleDef(0));
                        // The shape keyword is parsed by name into INP_STORAGENODE_TYPE, and only
                        // its integer value is kept. Enum.Parse is case-sensitive here, so a name
                        // that does not match exactly throws.
                        StorageType = (int)Enum.Parse(typeof(INP_STORAGENODE_TYPE), Linedata[(int)INP_STORAGENODE_PROPERTIES.SHAPE_CURVE].ToString());
                        // The integer is parsed back as a numeric string into STORAGENODE_TYPE, so
                        // the two enums are matched by underlying value, not by name. If the file
                        // enum gives 1, "1" becomes the STORAGENODE_TYPE member whose value is 1.
                        StorangeNode.StorageType = (Autodesk.SOLLETRO.SSA.Data.STORAGENODE_TYPE)Enum.Parse(typeof(SOLLETRO.SSA.Data.STORAGENODE_TYPE), StorageType.ToString());
                        
                        // Branches compare enum names as strings. A type that is neither
                        // STORAGE_CURVE nor FUNCTIONAL skips both branches and is still added with
                        // only the common fields set.
                        if (StorangeNode.StorageType.ToString() == SOLLETRO.SSA.Data.STORAGENODE_TYPE.STORAGE_CURVE.ToString())
                        {
                            // In the tabular case the SHAPE_PARAMETER column holds a curve label,
                            // not a handle.
                            ShapeCurveHandle = Convert.ToString(Linedata[(int)INP_STORAGENODE_PROPERTIES.SHAPE_PARAMETER]);
                            // The curve is found by label, so the curve section must already have
                            // filled CurrDoc.Curves.
                            ShapeCurve = CurrDoc.Curves.GetCurve(Autodesk.SOLLETRO.SSA.Data.CURVE_SEARCH_ON.ON_LABEL, ShapeCurveHandle) as SOLLETRO.SSA.Data.Others.Curve;
                            
                            if (ShapeCurve != null)
                            {
                                // The node keeps the curve's entity handle rather than a reference
                                // to the curve object.
                                StorangeNode.StorageCurveHandle = (ShapeCurve as Autodesk.SOLLETRO.Data.SOLLETROObject).EntityHandle;
                            }
                            else
                            {
                                // An unknown curve label does not stop the import: the node gets
                                // -1 as its curve handle and is still added.
                                StorangeNode.StorageCurveHandle = -1;
                            }
                            (StorangeNode as SOLLETRO.SSA.Data.Hydraulics.Nodes.SSANode).PondedArea = (StorangeNode as SOLLETRO.SSA.Data.Hydraulics.Nodes.SSANode).PondedArea = (Linedata[6].ToDoubleDef(0));
                            // In the tabular case ponded area and evaporation come from fixed
                            // positions 6 and 7, not from the enum indices the functional branch
                            // uses.
                            StorangeNode.EvaporationLoss = Convert.ToDouble(Linedata[7].ToDoubleDef(0));
                        }
                        else if (StorangeNode.StorageType.ToString() == SOLLETRO.SSA.Data.STORAGENODE_TYPE.FUNCTIONAL.ToString())
                        {
                            // The functional properties are read out, filled and then assigned
                            // back at the end of the branch, so the values reach the node even if
                            // the property hands back a copy.
                            Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.STORAGE_FUNCTIONAL_PROPS FunProp = StorangeNode.StorageFuncProprties;
                            // The same SHAPE_PARAMETER column that names a curve in the tabular
                            // case carries the coefficient here.
                            FunProp.Cofficient = Linedata[(int)INP_STORAGENODE_PROPERTIES.SHAPE_PARAMETER].ToDoubleDef(0);
                            FunProp.Exponent = Linedata[(int)INP_STORAGENODE_PROPERTIES.EXPONENT].ToDoubleDef(0);
                            FunProp.ConstantArea = Linedata[(int)INP_STORAGENODE_PROPERTIES.CONST_AREA].ToDoubleDef(0);
                            (StorangeNode as SOLLETRO.SSA.Data.Hydraulics.Nodes.SSANode).PondedArea = Linedata[(int)INP_STORAGENODE_PROPERTIES.PONDED_AREA].ToDoubleDef(0);
                            StorangeNode.EvaporationLoss = Linedata[(int)INP_STORAGENODE_PROPERTIES.EVAPORATION_FRACTION].ToDoubleDef(0);
                            StorangeNode.StorageFuncProprties = FunProp;
                        }
                        // Added only after every field is set. If an exception happens earlier,
                        // this line's node is not added.
                        CurrDoc.Nodes.Add(StorangeNode);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// This function is to import divider inlet from the saved inp file
        /// </summary>
        void ImportDivInlets(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            // Declared as Node but always created as an Inlet, so the later casts to Inlet and
            // SSANode apply to the same object.
            Node InletNode = null;
            string[] splitter = { " " };
            string[] Linedata = null;
            try
            {
                foreach (SECTION_PARAMETERS Data in ListData)
                {
                    Linedata = Data.Line.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

                    if (Linedata.Length > 0)
                    {
                        InletNode = new Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Inlet();

                        InletNode.EntityHandle = CurrDoc.GetNextHandle();
                        InletNode.Description = Data.Description;

                        // Unlike storage nodes, the rim elevation and initial WSEL on the
                        // following lines are read as given, not added to the invert.
                        InletNode.Label = Convert.ToString(Linedata[(int)INP_INLET_PROPERTIES.LABEL]);
                        InletNode.InvertElevation = Linedata[(int)INP_INLET_PROPERTIES.INVERT_ELEVATION].ToDoubleDef(0);
                        (InletNode as SOLLETRO.SSA.Data.Hydraulics.Nodes.SSANode).RimElevation = Linedata[(int)INP_INLET_PROPERTIES.RIM_ELEVATION].ToDoubleDef(0);
                        (InletNode as SOLLETRO.SSA.Data.Hydraulics.Nodes.SSANode).PondedArea = Linedata[(int)INP_INLET_PROPERTIES.PONDED_AREA].ToDoubleDef(0);
                        (InletNode as SOLLETRO.SSA.Data.Hydraulics.Nodes.SSANode).IntialWSEL = Linedata[(int)INP_INLET_PROPERTIES.INITIAL_WSEL].ToDoubleDef(0);

                        // Only the exact, case-sensitive token "YES" sets the flag. Any other
                        // token, including "yes", leaves it false.
                        InletNode.IsSelected = (Linedata[(int)INP_INLET_PROPERTIES.ADDITIONAL_INFLOW] == "YES" ? true : false);
                       (InletNode as  SOLLETRO.SSA.Data.Hydraulics.Nodes.Inlet).Location = (INLET_LOCATION)Enum.Parse(typeof(INLET_LOCATION), Linedata[(int)INP_INLET_PROPERTIES.INLET_LOCATION + 1]);
                        // The inlet location on the previous line is read one column past
                        // INLET_LOCATION and parsed by name, so an unknown name throws before the
                        // inlet is added here.
                        CurrDoc.Nodes.Add(InletNode);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// This function is to import pumps from the saved inp file
        /// </summary>
        void ImportPumps(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            // A new Pump is created for each line. The curve and node lookups below refer to
            // entities already in the document.
            Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Pump PumpCNode = null;
            string[] splitter = { " " };
            string[] Linedata = null;
            string Node = string.Empty;
            string Pump_Curve = string.Empty;
            Curve PumpCurve = null;
            try
            {
                foreach (SECTION_PARAMETERS Data in ListData)
                {
                    Linedata = Data.Line.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

                    if (Linedata.Length > 0)
                    {
                        PumpCNode = new Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Pump();

                        PumpCNode.EntityHandle = CurrDoc.GetNextHandle();
                        PumpCNode.Description = Data.Description;

                        PumpCNode.Label = Convert.ToString(Linedata[(int)INP_PUMP_PROPERTIES.LABEL]);

                        // End nodes are stored as the objects GetNode returns for the labels, so
                        // the nodes must have been imported first.
                        Node = Convert.ToString(Linedata[(int)INP_PUMP_PROPERTIES.INLET_NODE]);
                        PumpCNode.FromNode = CurrDoc.GetNode(Autodesk.SOLLETRO.Data.NODE_SEARCH_ON.ON_LABEL, Node);

                        Node =  Convert.ToString(Linedata[(int)INP_PUMP_PROPERTIES.OUTLET_NODE]);
                        PumpCNode.ToNode = CurrDoc.GetNode(Autodesk.SOLLETRO.Data.NODE_SEARCH_ON.ON_LABEL, Node);

                        // The initial status token is parsed case-sensitively by name into
                        // PUMP_INTIAL_STATUS, and a name not in that enum throws.
                        PumpCNode.IntialStatus = (SOLLETRO.SSA.Data.PUMP_INTIAL_STATUS)Enum.Parse(typeof(PUMP_INTIAL_STATUS), Linedata[(int)INP_PUMP_PROPERTIES.INITIAL_STATUS]);

                        // A "*" in the curve column means the pump has no curve. PumpCurveHandle
                        // is then left at whatever the new Pump already holds, not set to -1.
                        if (Linedata[(int)INP_PUMP_PROPERTIES.PUMP_CURVE] != "*")
                        {
                            Pump_Curve = Convert.ToString(Linedata[(int)INP_PUMP_PROPERTIES.PUMP_CURVE]);
                            PumpCurve = CurrDoc.Curves.GetCurve(Autodesk.SOLLETRO.SSA.Data.CURVE_SEARCH_ON.ON_LABEL, Pump_Curve) as SOLLETRO.SSA.Data.Others.Curve;
                            if (PumpCurve != null)
                            {
                                // The handle comes from a second GetCurve call with the same
                                // label, so it refers to the same curve found on the line above.
                                PumpCNode.PumpCurveHandle = (CurrDoc.Curves.GetCurve(Autodesk.SOLLETRO.SSA.Data.CURVE_SEARCH_ON.ON_LABEL, Pump_Curve) as Autodesk.SOLLETRO.Data.SOLLETROObject).EntityHandle;
                            }
                            else
                            {
                                // A curve label that is not found gives -1, the same marker
                                // storage nodes and outlets use.
                                PumpCNode.PumpCurveHandle = -1;
                            }
                        }
                            // Startup and shutoff depths are optional trailing columns. They are
                            // read only when the line has more tokens than the STARTUP_DEPTH
                            // index, and SHUTOFF_DEPTH is then read without its own length check.
                            if (Linedata.Length > ((int)INP_PUMP_PROPERTIES.STARTUP_DEPTH))
                            {
                                PumpCNode.StartupDepth = Linedata[(int)INP_PUMP_PROPERTIES.STARTUP_DEPTH].ToDoubleDef(0);
                                PumpCNode.ShutoffDepth = Linedata[(int)INP_PUMP_PROPERTIES.SHUTOFF_DEPTH].ToDoubleDef(0);
                            }
                            else
                            {
                                // Shorter lines get zero for both depths, so an imported pump
                                // always has both set.
                                PumpCNode.StartupDepth = 0;
                                PumpCNode.ShutoffDepth = 0;
                            }
                        // Pumps go to ControlNodes, not Nodes, like the orifices, weirs and
                        // outlets that follow.
                        CurrDoc.ControlNodes.Add(PumpCNode);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// This function is to import orifices from the saved inp file
        /// </summary>
        void ImportOrifices(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            // Held as the base ControlNode and cast to Orifice for the orifice-only fields.
            ControlNode OrificeCNode = null;
            string[] splitter = { " " };
            string[] Linedata = null;
            string Node = string.Empty;
            try
            {
                foreach (SECTION_PARAMETERS Data in ListData)
                {
                    Linedata = Data.Line.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

                    if (Linedata.Length > 0)
                    {
                        OrificeCNode = new Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Orifice();

                        OrificeCNode.EntityHandle = CurrDoc.GetNextHandle();
                        OrificeCNode.Description = Data.Description;

                        OrificeCNode.Label = Convert.ToString(Linedata[(int)INP_ORIFICE_PROPERTIES.LABEL]);

                        Node = Convert.ToString(Linedata[(int)INP_ORIFICE_PROPERTIES.INLET_NODE]);
                        OrificeCNode.FromNode = CurrDoc.GetNode(Autodesk.SOLLETRO.Data.NODE_SEARCH_ON.ON_LABEL, Node);

                        Node = Convert.ToString(Linedata[(int)INP_ORIFICE_PROPERTIES.OUTLET_NODE]);
                        // After this, the crest elevation is computed as FromNode.InvertElevation
                        // plus the file's invert height, which needs a resolved inlet node. For
                        // example, inlet invert 95.0 and height 0.5 give crest 95.5.
                        OrificeCNode.ToNode = CurrDoc.GetNode(Autodesk.SOLLETRO.Data.NODE_SEARCH_ON.ON_LABEL, Node);

                        (OrificeCNode as Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Orifice).Type = (SOLLETRO.SSA.Data.ORIFICE_TYPE)Enum.Parse(typeof(SOLLETRO.SSA.Data.ORIFICE_TYPE), Linedata[(int)INP_ORIFICE_PROPERTIES.TYPE].ToString().ToUpper());

                        (OrificeCNode as Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Orifice).CrestElevation = (OrificeCNode.FromNode.InvertElevation + Linedata[(int)INP_ORIFICE_PROPERTIES.INVERT_HEIGHT].ToDoubleDef(0));
                        (OrificeCNode as Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Orifice).Cofficent = Linedata[(int)INP_ORIFICE_PROPERTIES.DISCHARG_COEFFICIENT].ToDoubleDef(0);

                        // The flap gate flag is true only for the exact token "YES". The orifice
                        // type above was upper-cased before parsing, but this token is not.
                        OrificeCNode.IsFlapGate = (Linedata[(int)INP_ORIFICE_PROPERTIES.FLAP_GATE] == "YES" ? true : false);

                        // The open/close time is a trailing column, read only when the line has
                        // more than seven tokens. Otherwise OpenCloseTime keeps its default from
                        // the new Orifice.
                        if (Linedata.Length > 7)
                        {
                            (OrificeCNode as Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Orifice).OpenCloseTime = TimeSpan.FromSeconds(Linedata[(int)INP_ORIFICE_PROPERTIES.OPENCLOSE_TIME].ToDoubleDef(0));
                        }

                        // The token is taken as seconds for the open/close time, so "90" becomes a
                        // TimeSpan of 1.5 minutes.
                        CurrDoc.ControlNodes.Add(OrificeCNode);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// This function is to import weirs from the saved inp file
        /// </summary>
        void ImportWeirs(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            // Held as the base ControlNode and cast to Weir for the weir-only fields.
            ControlNode WeirCNode = null;
            string[] splitter = { " " };
            string[] Linedata = null;
            string Node = string.Empty;
            int TypeValue = 0;
            int ConValue = 0;
            try
            {
                foreach (SECTION_PARAMETERS Data in ListData)
                {
                    Linedata = Data.Line.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

                    if (Linedata.Length > 0)
                    {
                        WeirCNode = new Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Weir();

                        WeirCNode.EntityHandle = CurrDoc.GetNextHandle();
                        WeirCNode.Description = Data.Description;

                        WeirCNode.Label = Convert.ToString(Linedata[(int)INP_WEIR_PROPERTIES.LABEL]);

                        Node = Convert.ToString(Linedata[(int)INP_WEIR_PROPERTIES.INLET_NODE]);
                        WeirCNode.FromNode = CurrDoc.GetNode(Autodesk.SOLLETRO.Data.NODE_SEARCH_ON.ON_LABEL, Node);

                        Node = Convert.ToString(Linedata[(int)INP_WEIR_PROPERTIES.OUTLET_NODE]);
                        // The crest elevation computed after the type is FromNode.InvertElevation
                        // plus the crest height, so the inlet node must already exist. For
                        // example, invert 50.0 and height 1.2 give 51.2.
                        WeirCNode.ToNode = CurrDoc.GetNode(Autodesk.SOLLETRO.Data.NODE_SEARCH_ON.ON_LABEL, Node);

                        // "V-NOTCH" contains a hyphen that cannot appear in an enum member name,
                        // so it is matched here as text and mapped straight to V_NOTCH.
                        if (Linedata[(int)INP_WEIR_PROPERTIES.TYPE].Trim().ToUpper() == "V-NOTCH".ToUpper())
                        {
                            (WeirCNode as Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Weir).Type = (SOLLETRO.SSA.Data.WEIR_TYPE)Enum.Parse(typeof(SOLLETRO.SSA.Data.WEIR_TYPE), "V_NOTCH".ToUpper());
                        }
                        else
                        {
                            // Other weir types are trimmed and upper-cased, parsed by name into
                            // INP_WEIR_TYPE, and then mapped by integer value into WEIR_TYPE on
                            // the next line.
                            TypeValue = (int)Enum.Parse(typeof(INP_WEIR_TYPE), Linedata[(int)INP_WEIR_PROPERTIES.TYPE].Trim().ToUpper());
                            (WeirCNode as Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Weir).Type = (SOLLETRO.SSA.Data.WEIR_TYPE)Enum.Parse(typeof(SOLLETRO.SSA.Data.WEIR_TYPE), TypeValue.ToString());
                        }

                        (WeirCNode as Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Weir).CrestInvertElevation = WeirCNode.FromNode.InvertElevation + Linedata[(int)INP_WEIR_PROPERTIES.CREST_HEIGHT].ToDoubleDef(0);
                        (WeirCNode as Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Weir).DischargeCofficent = Linedata[(int)INP_WEIR_PROPERTIES.DISCHARG_COEFFICIENT].ToDoubleDef(0);

                        // Only the exact token "YES" turns the flap gate on.
                        WeirCNode.IsFlapGate = (Linedata[(int)INP_WEIR_PROPERTIES.FLAP_GATE] == "YES" ? true : false);

                        // The end contraction column is an integer that is turned back into a
                        // numeric string and parsed into WEIR_CONTRACTION_TYPE by value, so "2"
                        // selects the member whose value is 2.
                        ConValue = Linedata[(int)INP_WEIR_PROPERTIES.END_CONTRACTION].ToIntDef(0);
                        (WeirCNode as Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Weir).ContractionType = (SOLLETRO.SSA.Data.WEIR_CONTRACTION_TYPE)Enum.Parse(typeof(SOLLETRO.SSA.Data.WEIR_CONTRACTION_TYPE), Convert.ToString(ConValue));

                        (WeirCNode as Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Weir).EndCofficent = Linedata[(int)INP_WEIR_PROPERTIES.TRAPEZOIDAL_END_COEFFICIENT].ToDoubleDef(0);

                        // Added after the trapezoidal end coefficient is set. Every weir line
                        // fills the same set of fields whatever its type.
                        CurrDoc.ControlNodes.Add(WeirCNode);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// This function is to import outlets from the saved inp file
        /// </summary>
        void ImportOutlets(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData, List<SECTION_PARAMETERS> ListCoOrdinates)
        {
            // Held as the base ControlNode and cast to Outlet for the outlet-only fields.
            ControlNode OutletCNode = null;
            string[] splitter = { " " };
            string[] Linedata = null;
            string[] PumpCurveData = null;
            string Node = string.Empty;
            string PumpCurve = string.Empty;
            int TypeValue = 0;
            try
            {
                // These are declared once outside the loop and set again in each branch that uses
                // them.
                Autodesk.SOLLETRO.SSA.Data.Others.Curve RatingCurve;
                Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.OUTLET_DISCHARGE_PROPERTIES DiscProp;
                foreach (SECTION_PARAMETERS Data in ListData)
                {
                    Linedata = Data.Line.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

                    if (Linedata.Length > 0)
                    {
                        OutletCNode = new Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Outlet();

                        OutletCNode.EntityHandle = CurrDoc.GetNextHandle();
                        OutletCNode.Description = Data.Description;

                        // The outlet's own invert, set a few lines below, is the inlet node's
                        // invert plus the outflow height.
                        OutletCNode.Label = Convert.ToString(Linedata[(int)INP_OUTLET_PROPERTIES.LABEL]);

                        Node = Convert.ToString(Linedata[(int)INP_OUTLET_PROPERTIES.INLET_NODE]);
                        OutletCNode.FromNode = CurrDoc.GetNode(Autodesk.SOLLETRO.Data.NODE_SEARCH_ON.ON_LABEL, Node);

                        Node = Convert.ToString(Linedata[(int)INP_OUTLET_PROPERTIES.OUTLET_NODE]);
                        OutletCNode.ToNode = CurrDoc.GetNode(Autodesk.SOLLETRO.Data.NODE_SEARCH_ON.ON_LABEL, Node);

                        (OutletCNode as Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Outlet).InvertElevation = OutletCNode.FromNode.InvertElevation + Linedata[(int)INP_OUTLET_PROPERTIES.OUTFLOW_HEIGHT].ToDoubleDef(0);

                        // The DISCHARGE_CURVE column packs two names separated by '/': the first
                        // is the outlet type and the second is the reference. A token such as
                        // "A/B" splits into ["A","B"], and a token without '/' has no second part,
                        // so reading it throws.
                        PumpCurveData = Convert.ToString(Linedata[(int)INP_OUTLET_PROPERTIES.DISCHARGE_CURVE]).Split('/');

                        // The type name is parsed into INP_OUTLET_TYPE and then mapped by integer
                        // value into OUTLET_TYPE, the same by-value matching the storage and weir
                        // types use.
                        TypeValue = (int)Enum.Parse(typeof(INP_OUTLET_TYPE), PumpCurveData[0].ToString());

                        (OutletCNode as Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Outlet).Type = (Autodesk.SOLLETRO.SSA.Data.OUTLET_TYPE)Enum.Parse(typeof(SOLLETRO.SSA.Data.OUTLET_TYPE), TypeValue.ToString());

                        // The reference part goes through the same two-step, by-value mapping into
                        // OUTLET_REFERENCE.
                        TypeValue = (int)Enum.Parse(typeof(INP_OUTLET_REFERENCE), PumpCurveData[1].ToString());

                        (OutletCNode as Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Outlet).Reference = (Autodesk.SOLLETRO.SSA.Data.OUTLET_REFERENCE)Enum.Parse(typeof(SOLLETRO.SSA.Data.OUTLET_REFERENCE), TypeValue.ToString());

                        // The two branches read the remaining columns differently. Any other
                        // outlet type skips both and is added without curve, discharge or flap
                        // gate values.
                        if ((OutletCNode as Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Outlet).Type.ToString() == SOLLETRO.SSA.Data.OUTLET_TYPE.RATING_CURVE_TABLE.ToString())
                        {
                            // For a rating table the QCOEFFICIENT column holds a curve label, not
                            // a number.
                            PumpCurve = Convert.ToString(Linedata[(int)INP_OUTLET_PROPERTIES.QCOEFFICIENT]);
                            // Looked up by label like the storage and pump curves. An unknown
                            // label leads to -1 below.
                            RatingCurve = CurrDoc.Curves.GetCurve(Autodesk.SOLLETRO.SSA.Data.CURVE_SEARCH_ON.ON_LABEL, PumpCurve) as SOLLETRO.SSA.Data.Others.Curve;

                            if (RatingCurve != null)
                            {
                                (OutletCNode as Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Outlet).RatingCurveHandle = (RatingCurve as Autodesk.SOLLETRO.Data.SOLLETROObject).EntityHandle;
                            }
                            else
                            {
                                (OutletCNode as Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Outlet).RatingCurveHandle = -1;
                            }

                            // In the rating-table case the flap gate flag is read from the
                            // QEXPONENTIAL column position, not from FLAP_GATE as in the
                            // discharge-function case.
                            OutletCNode.IsFlapGate = (Linedata[(int)INP_OUTLET_PROPERTIES.QEXPONENTIAL] == "YES" ? true : false);
                        }
                        else if ((OutletCNode as Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Outlet).Type.ToString() == SOLLETRO.SSA.Data.OUTLET_TYPE.DISCHARGE_FUNCTION.ToString())
                        {
                            // The discharge properties are read out, filled and assigned back
                            // after the flap gate line, so the new coefficient and exponent reach
                            // the outlet even if the property returns a copy.
                            DiscProp = (OutletCNode as Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Outlet).DischargeProps;
                            DiscProp.Cofficent = Linedata[(int)INP_OUTLET_PROPERTIES.QCOEFFICIENT].ToDoubleDef(0);
                            DiscProp.Exponent = Linedata[(int)INP_OUTLET_PROPERTIES.QEXPONENTIAL].ToDoubleDef(0);

                            // Here the flag comes from the FLAP_GATE column, and only the exact
                            // token "YES" sets it.
                            OutletCNode.IsFlapGate = (Linedata[(int)INP_OUTLET_PROPERTIES.FLAP_GATE] == "YES" ? true : false);

                            (OutletCNode as Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Outlet).DischargeProps = DiscProp;
                        }

                        // The outlet is added once its type-specific fields are filled. An
                        // exception on this line's tokens leaves it out of the document.
                        CurrDoc.ControlNodes.Add(OutletCNode);
                    }
                }
            }
            catch
            {
                // The exception is rethrown unchanged, so the caller decides what to do with a
                // partly imported document.
                throw;
            }
        }
    }
}
