using EnsCommon;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
  /// <summary>
  /// Class represents report enabled at client.
  /// </summary>
  public class ClientReportClass : NotifyPropertyChanged 
  {
    /// <summary>
    /// Refrence to view model.
    /// </summary>
    protected Encs3mEXViewModel _viewModel;
    /// <summary>
    /// Logical device.
    /// </summary>
    private string _ld;
    /// <summary>
    /// Name of report control block.
    /// </summary>
    private string _name;
    /// <summary>
    /// ID of report.
    /// </summary>
    private string _rptID;

    /// <summary>
    /// Value sent in the response refres and report messages.
    /// </summary>
    private string _dataSet;

    /// <summary>
    /// Time buffering initial value.
    /// </summary>
    private uint _bufTm;

    /// <summary>
    /// Integrity periode value.
    /// </summary>
    private uint _intgPd;

    /// <summary>
    /// Gets description of client.
    /// </summary>
    public string Description
    {
      get
      {
        // A null or empty RptID gives "Report", and an RptID of "rpt1" gives "Report (rpt1)".
        if (!string.IsNullOrEmpty(RptID))
        {
          return "Report" + " (" + RptID + ")";
        }
        return "Report";
      }
    }
    /// <summary>
    /// Logical device.
    /// </summary>
    public string Ld
    {
      get
      {
        return _ld;
      }
      set
      {
        // Ld, Name and DataSet pass through the object-reference validator, and RptID passes
        // through the visible-string one. The stored text is the validator's result and may differ
        // from what was assigned.
        _ld = Encs3mEXFeatures.Iec61850_Validation_ObjectRefference(value);
        this.OnPropertyChanged("Ld");
      }
    }

    /// <summary>
    /// Name of report control block.
    /// </summary>
    public string Name
    {
      get
      {
        return _name;
      }
      set
      {
        _name = Encs3mEXFeatures.Iec61850_Validation_ObjectRefference(value);
        this.OnPropertyChanged("Name");
      }
    }

    /// <summary>
    /// ID of report.
    /// </summary>
    public string RptID
    {
      get
      {
        return _rptID;
      }
      set
      {
        _rptID = Encs3mEXFeatures.Iec61850_Validation_VisibleString(value);
        this.OnPropertyChanged("RptID");
      }
    }

    /// <summary>
    /// Value sent in the response refres and report messages.
    /// </summary>
    public string DataSet
    {
      get
      {
        return _dataSet;
      }
      set
      {
        _dataSet = Encs3mEXFeatures.Iec61850_Validation_ObjectRefference(value);
        this.OnPropertyChanged("DataSet");
      }
    }

    /// <summary>
    /// Reference to optional fields.
    /// </summary>
    public OptFlds OptFlds { get; set; }
    /// <summary>
    /// Reference to trigger option.
    /// </summary>
    public TrgOps TrgOps { get; set; }
    /// <summary>
    /// Parameteres writen by client to server.
    /// </summary>
    public ClientWriteParametersClass WriteParameters { get; set; }
    /// <summary>
    /// Set by the server and it is incremented every time any of the attributes.
    /// </summary>
    public uint ConfRev
    {
      get
      {
        return _confRev;
      }
      set
      {
        // ConfRev never drops below 1. Assigning 0 stores 1, and assigning 5 stores 5.
        _confRev = (value < 1) ? 1 : value;
        this.OnPropertyChanged("ConfRev");
        // ConfRevString is derived from ConfRev, so both names are raised to keep bound text in
        // step.
        this.OnPropertyChanged("ConfRevString");
      }
    }
    /// <summary>
    /// Set/Get value of ConfRev.
    /// </summary>
    public string ConfRevString
    {
      get
      {
        return ConfRev.ToString();
      }
      set
      {
        // The current ConfRev is passed along with the text. The result still goes through the
        // ConfRev setter, so the minimum of 1 applies to typed input too.
        ConfRev = PeldeZa.Encs.Common.InputValueValidator.ConvertToUint32Valid(value, ConfRev);
        OnPropertyChanged("ConfRevString");
      }
    }
    /// <summary>
    /// Gets description of ConfRev.
    /// </summary>
    public string ConfRevDescription
    {
      get
      {
        return "ConfRev";
      }
    }
    /// <summary>
    /// Gets tooltip of ConfRev.
    /// </summary>
    public string ConfRevToolTip 
    { 
      get 
      { 
        return ConfRevDescription; 
      }
    }

    /// <summary>
    /// Time buffering initial value.
    /// </summary>
    public uint BufTm
    {
      get
      {
        return _bufTm;
      }
      set
      {
        _bufTm = value;
        this.OnPropertyChanged("BufTm");
        // BufTm has no lower bound here, so 0 is stored as given. Both names are raised because
        // BufTmString is derived from BufTm.
        this.OnPropertyChanged("BufTmString");

      }
    }
    /// <summary>
    /// Set/Get value of BufTm.
    /// </summary>
    public string BufTmString
    {
      get
      {
        return BufTm.ToString();
      }
      set
      {
        BufTm = PeldeZa.Encs.Common.InputValueValidator.ConvertToUint32Valid(value, BufTm);
        OnPropertyChanged("BufTmString");
      }
    }

    /// <summary>
    /// Integrity periode value.
    /// </summary>
    public uint IntgPd
    {
      get
      {
        return _intgPd;
      }
      set
      {
        _intgPd = value;
        this.OnPropertyChanged("IntgPd");
        this.OnPropertyChanged("IntgPdString");

      }
    }
    /// <summary>
    /// Set/Get value of IntgPd.
    /// </summary>
    public string IntgPdString
    {
      get
      {
        return IntgPd.ToString();
      }
      set
      {
        IntgPd = PeldeZa.Encs.Common.InputValueValidator.ConvertToUint32Valid(value, IntgPd);
        OnPropertyChanged("IntgPdString");
      }
    }

    /// <summary>
    /// The field starts at 1 so ConfRev holds its minimum even before the constructor sets it.
    /// </summary>
    private uint _confRev = 1;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="viewModel">Refrernce to model.</param>
    public ClientReportClass(Encs3mEXViewModel viewModel)
    {
      _viewModel = viewModel;
      // Setting RptID through its property sends the empty string through the validator and raises
      // the RptID change.
      RptID = string.Empty;
      OptFlds = new OptFlds();
      TrgOps = new TrgOps();
      ConfRev = 1;
      WriteParameters = new ClientWriteParametersClass();
    }
    /// <summary>
    /// Sets parameters to this client.
    /// </summary>
    /// <param name="report">Report client to set.</param>
    public void Copy(ClientReportClass report)
    {
      Ld = report.Ld;
      Name = report.Name;
      RptID = report.RptID;
      DataSet = report.DataSet;
      // OptFlds, TrgOps and WriteParameters are copied into the existing instances rather than
      // replaced. References already held to them therefore stay valid.
      OptFlds.Copy(report.OptFlds);
      TrgOps.Copy(report.TrgOps);
      WriteParameters.Copy(report.WriteParameters);
      // This assignment goes through the setter, so the copied value keeps the minimum of 1.
      ConfRev = report.ConfRev;
      BufTm = report.BufTm;
      IntgPd = report.IntgPd;
    }
  }
}
