namespace Autodesk.SOLLETRO.Data 
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// CAD Layer properties structure.
    /// </summary>
    public struct CAD_LAYER_PROPERTIES
    {
        /// <summary>
        /// This is a value type. The dictionary hands out copies, so a change only sticks once the
        /// copy is stored back under its key.
        /// </summary>
        private string m_Name;
        private bool m_IsVisible;
        private int m_ColorIndex;

        /// <summary>
        /// Gets/Sets name of the CAD layer.
        /// </summary>
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        /// <summary>
        /// Gets/Sets if the CAD layer is visible or not.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return m_IsVisible;
            }
            set
            {
                m_IsVisible = value;
            }
        }

        /// <summary>
        /// Gets/Sets the Color index of the CAD layer.
        /// </summary>
        public int ColorIndex
        {
            get
            {
                return m_ColorIndex;
            }
            set
            {
                m_ColorIndex = value;
            }
        }
    }

    /// <summary>
    /// Class that represents CAD Layer properties.
    /// </summary>
    [ProgId("SOLLETRO.CADLayer")]
    [ClassInterface(ClassInterfaceType.None)]
    public class CADLayers : ICADLayers
    {
        /// <summary>
        /// Keyed by layer ID, with at most one entry per ID.
        /// </summary>
        private Dictionary<long, CAD_LAYER_PROPERTIES> m_MapLayers;

        /// <summary>
        /// Class for CAD Layer constructor.
        /// </summary>
        public CADLayers()
        {
            m_MapLayers = new Dictionary<long, CAD_LAYER_PROPERTIES>();
        }


        /// <summary>
        /// Gets/Sets the dictionary of CAD layers.
        /// </summary>
        public Dictionary<long, CAD_LAYER_PROPERTIES> MapLayers
        {
            get
            {
                return m_MapLayers;
            }
            // Replaces the whole map, and every method below then works on the new dictionary. The
            // getter returns the live dictionary, so changes through it take effect immediately.
            set
            {
                m_MapLayers = value;
            }
        }

        /// <summary>
        /// Gets the CAD layer name at the specified ID.
        /// </summary>
        /// <param name="LayerID">ID of the CAD layer.</param>
        /// <param name="LayerName">Gets/Sets name of the CAD layer.</param>
        /// <returns></returns>
        public bool GetNameAt(long LayerID, ref string LayerName)
        {
            if (m_MapLayers.ContainsKey(LayerID))
            {
                LayerName = m_MapLayers[LayerID].Name;
                return true;
            }
            else
            {
                // A missing ID yields string.Empty, so check the return value to tell a missing
                // layer from an unnamed one.
                LayerName = string.Empty;
                return false;
            }
        }

        /// <summary>
        /// Gets if the CAD layer is visible or not.
        /// </summary>
        /// <param name="LayerID">ID of the CAD layer.</param>
        /// <param name="IsVisible">True if visible else False.</param>
        /// <returns>True if CAD layer exists.</returns>
        public bool GetIsVisibleAt(long LayerID, ref bool IsVisible)
        {
            if (m_MapLayers.ContainsKey(LayerID))
            {
                IsVisible = m_MapLayers[LayerID].IsVisible;
                return true;
            }
            else
            {
                // A missing ID also reports false, which looks the same as a hidden layer unless
                // the return value is checked.
                IsVisible = false;
                return false;
            }
        }

        /// <summary>
        /// Gets the color of the CAD layer at the specified ID.
        /// </summary>
        /// <param name="LayerID">Id of the CAD layer.</param>
        /// <param name="ColorIndex">Color index of the CAD layer.</param>
        /// <returns>True if CAD layer exists.</returns>
        public bool GetColorAt(long LayerID, ref int ColorIndex)
        {
            if (m_MapLayers.ContainsKey(LayerID))
            {
                ColorIndex = m_MapLayers[LayerID].ColorIndex;
                return true;
            }
            else
            {
                // A missing ID yields 0, which cannot be told apart from a stored color index of 0
                // without the return value.
                ColorIndex = 0;
                return false;
            }
        }
        
        /// <summary>
        /// Gets the total number of layers.
        /// </summary>
        /// <returns>Numbers of layers.</returns>
        public long GetNumLayers()
        {
            // The dictionary's int count is widened to long.
            return m_MapLayers.Count;
        }

        /// <summary>
        /// Sets the CAD layer name.
        /// </summary>
        /// <param name="LayerID">ID of the CAD Layer.</param>
        /// <param name="Name">CAD Layer name.</param>
        /// <returns>True if CAD layer exists.</returns>
        public bool SetNameAt(long LayerID, string Name)
        {
            if (m_MapLayers.ContainsKey(LayerID))
            {
                // Writing m_MapLayers[LayerID].Name directly does not compile because the indexer
                // returns a copy of the struct. The copy is therefore modified and then written
                // back. The Set methods never create an entry for an unknown ID.
                CAD_LAYER_PROPERTIES CurrProperties = m_MapLayers[LayerID];
                CurrProperties.Name = Name;
                m_MapLayers[LayerID] = CurrProperties;
                return true;
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// Set CAD layer visibility.
        /// </summary>
        /// <param name="LayerID">ID of the CAD Layer.</param>
        /// <param name="IsVisible">True if visible else false.</param>
        /// <returns>True if CAD layer exists.</returns>
        public bool SetIsVisibleAt(long LayerID, bool IsVisible)
        {
            if (m_MapLayers.ContainsKey(LayerID))
            {
                CAD_LAYER_PROPERTIES CurrProperties = m_MapLayers[LayerID];
                CurrProperties.IsVisible = IsVisible;
                m_MapLayers[LayerID] = CurrProperties;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the color of the CAD layer.
        /// </summary>
        /// <param name="LayerID">ID of the CAD Layer.</param>
        /// <param name="ColorIndex">Color index of the CAD Layer.</param>
        /// <returns>True if CAD layer exists.</returns>
        public bool SetColorAt(long LayerID, int ColorIndex)
        {
            if (m_MapLayers.ContainsKey(LayerID))
            {
                CAD_LAYER_PROPERTIES CurrProperties = m_MapLayers[LayerID];
                CurrProperties.ColorIndex = ColorIndex;
                m_MapLayers[LayerID] = CurrProperties;

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Add new CAD layer.
        /// </summary>
        /// <param name="LayerID">ID of the CAD Layer.</param>
        /// <param name="Name">Name of the CAD Layer.</param>
        /// <param name="IsVisible">True if visible else false.</param>
        /// <param name="ColorIndex">Color index of the CAD Layer.</param>
        /// <returns></returns>
        public bool AddLayer(long LayerID, string Name, bool IsVisible, int ColorIndex)
        {
            // This check makes a repeated ID return false and leave the existing entry untouched,
            // instead of letting Dictionary.Add throw ArgumentException.
            if (!m_MapLayers.ContainsKey(LayerID))
            {
                CAD_LAYER_PROPERTIES objProperties = new CAD_LAYER_PROPERTIES();
                objProperties.Name = Name;
                objProperties.IsVisible = IsVisible;
                objProperties.ColorIndex = ColorIndex;

                m_MapLayers.Add(LayerID, objProperties);
                return true;
            }

            return false;
        }
    }
}
