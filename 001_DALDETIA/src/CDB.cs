namespace DALDETIA
{
	using System;
	using System.Collections.Generic;
    using DALDETIA.DB;
using MPModel.Enums;
    using MPModel.Interfaces;
    using MPModel.DALDETIA;

	/// <summary>
	/// Board-level view of a coupler: it keeps its own copy of the coupler list and reads version
	/// data through the first coupler in that list.
	/// </summary>
	public class CDB : IDB
	{
        #region private Member

        /// <summary>
        /// The m_coupler list.
        /// </summary>
	    private List<ICoupler> _couplerList;

        /// <summary>
        /// The m_name.
        /// </summary>
	    private string _name;

        /// <summary>
        /// The m_serial number.
        /// </summary>
	    private readonly Int64 _serialNumber;

        /// <summary>
        /// The _resource id.
        /// </summary>
	    private readonly int _resourceID;

        /// <summary>
        /// The m_mother board.
        /// </summary>
	    private IMB _motherBoard;

        /// <summary>
        /// The version.
        /// </summary>
	    private CDBVersion _version;

        /// <summary>
        /// The communicator.
        /// </summary>
	    private readonly ISynchCommunicator _communicator;

	    #endregion

	    #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CDB"/> class.
        /// </summary>
        /// <param name="serialNumber">
        /// The serial number.
        /// </param>
        /// <param name="motherBoard">
        /// The mother board.
        /// </param>
        /// <param name="couplerList">
        /// The coupler list.
        /// </param>
	    public CDB(Int64 serialNumber, int resourceID, IMB motherBoard, List<ICoupler> couplerList, ISynchCommunicator communicator)
	    {
	        _communicator = communicator;
	        _serialNumber = serialNumber;
	        _resourceID = resourceID;
	        _motherBoard = motherBoard;
            // Copies the caller's list so later changes to it do not reach this object. A null
            // couplerList throws here.
            _couplerList = new List<ICoupler>(couplerList.ToArray());
	    }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the mother board.
        /// </summary>
        public IMB MotherBoard
	    {
	        get { return _motherBoard; }
	        set { _motherBoard = value; }
	    }

		/// <summary>
		/// Exposes List ReadOnly
		/// </summary>
		public System.Collections.ObjectModel.ReadOnlyCollection<ICoupler> CouplerList
		{
		    get
		    {
                // Never returns null: a missing list is replaced by an empty one before it is
                // wrapped.
                if(_couplerList == null)
                {
                    _couplerList = new List<ICoupler>();
                }

		        // The read-only wrapper stops callers from adding or removing couplers, but the
		        // couplers themselves stay shared.
		        return _couplerList.AsReadOnly();
		    }
		}

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
	    {
	        get
	        {
                // The name is worked out once from the resource ID and then cached; a value with
                // no matching EMPCoupler member gives its number as text.
                if(_name == null)
                {
                    var type = (EMPCoupler) _resourceID;
                    _name = type.ToString();

                }

	            return _name;
	        }
	    }

        /// <summary>
        /// Gets the serial number.
        /// </summary>
        public Int64 SerialNumber
        {
            get { return _serialNumber; }
        }

        /// <summary>
        /// Gets the resource id.
        /// </summary>
        public int ResourceID
        {
            get { return _resourceID; }
        }

	    public CDBVersion Version
	    {
	        // Built on first read from the first coupler's number. This needs at least one
	        // coupler; an empty list throws here.
	        get { return _version ?? (_version = new CDBVersion(_communicator, CouplerList[0].CouplerNumber)); }
	        set { _version = value; }
	    }

		public bool IsConnected
		{
			get
			{
				// Goes straight to the mother board, so this throws if MotherBoard has been set to
				// null.
				return _motherBoard.IsConnected;
			}
		}
 
        #endregion

        /// <summary>
        /// Gets all fpGAs.
        /// </summary>
        /// <returns>The list of fpGAs</returns>
        public List<DbFpga> GetAllFpgas()
	    {

	        // Only the first coupler is asked, so at least one coupler must be present.
	        return CouplerList[0].GetAllFpgas();
	    }
	}
}
