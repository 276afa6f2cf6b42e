using Autodesk.SOLLETRO.Utils;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Autodesk.SOLLETRO.SSA.Data.Compare
{
    /// <summary>
    /// Class who contains the change attributes
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IChangedData
    {
        /// <summary>
        /// Gets the entity type
        /// </summary>
        COMPARABLE_ENTITY_TYPE EntityType { get; }

        /// <summary>
		/// Gets the entity label
		/// </summary>
		string EntityLabel { get; }

        /// <summary>
        /// Gets the entity handle
        /// </summary>
        long EntityHandle { get; }

        /// <summary>
        /// Gets the attribute type
        /// </summary>
        short AttributeType { get; }

        /// <summary>
        /// Gets the initial value
        /// </summary>
        string InitialValue { get; }

        /// <summary>
        /// Gets the final value
        /// </summary>
        string FinalValue { get; }

        /// <summary>
        /// Gets the status
        /// </summary>
        STATUS_TYPE Status { get; }
    };


    /// <summary>
    /// Collection of ChangedData exposed to COM. COM clients reach only the members declared on
    /// this interface, not those inherited from IList, so Contains, IndexOf, Count and the indexer
    /// below are what they can call. Their declaration order fixes the vtable slots, so reordering
    /// or removing one breaks existing COM callers. IndexOf gives -1 for an absent item.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IChangeDataCollection : IList<ChangedData>
    {
        /// <summary>
        /// Checks if the collection contains a ChangedData
        /// </summary>
        /// <param name="ChangedDataToCheck">Changed Data to Check</param>
        /// <returns>true if the collection contains the ChangedData</returns>
        bool Contains(ChangedData ChangedDataToCheck);

        /// <summary>
        /// Gets the index of a ChangedData
        /// </summary>
        /// <param name="ChangedDataToCheck">ChangedData</param>
        /// <returns>Returns the index of the ChangedData in the collection. Returns -1 if the ChangedData is not in the collection.</returns>
        int IndexOf(ChangedData ChangedDataToCheck);


        #region Properties

        /// <summary>
        /// Gets the count of the collection
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets or sets a ChangedData by Index
        /// </summary>
        /// <param name="ChangedDataIndex">Index</param>
        ChangedData this[int ChangedDataIndex] { get; set; }

        #endregion

    }

    /// <summary>
    /// The type of a status
    /// </summary>
    public enum STATUS_TYPE
    {
        /// <summary>
        /// Added
        /// </summary>
        ADDED,
        /// <summary>
        /// Deleted
        /// </summary>
        DELETED,
        /// <summary>
        /// Modified
        /// </summary>
        MODIFIED,
        /// <summary>
        /// Entity has same id/label
        /// </summary>
        SAME_ID
    }
}
