using System;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
  /// <summary>
  /// Parameteres writen by client to server.
  /// </summary>
  public class ClientWriteParametersClass
  {
    /// <summary>
    /// Id of report.
    /// </summary>
    public bool RptID
    {
      get;
      set;
    }
    /// <summary>
    /// Id of dataset.
    /// </summary>
    public bool DatSet
    {
      get;
      set;
    }
    /// <summary>
    /// Reference to OptFlds.
    /// </summary>
    public bool OptFlds
    {
      get;
      set;
    }
    /// <summary>
    /// Buffer Time.
    /// </summary>
    public bool BufTm
    {
      get;
      set;
    }
    /// <summary>
    /// Reference to TrgOps.
    /// </summary>
    public bool TrgOps
    {
      get;
      set;
    }
    /// <summary>
    /// Integrity Pariod.
    /// </summary>
    public bool IntgPd
    {
      get;
      set;
    }
    /// <summary>
    /// Copies parameters.
    /// </summary>
    /// <param name="parameters">Source parameteres.</param>
    public void Copy(ClientWriteParametersClass parameters)
    {
      // All six flags are plain booleans, so this is a full value copy. Later edits to either
      // object do not affect the other.
      RptID = parameters.RptID;
      DatSet = parameters.DatSet;
      OptFlds = parameters.OptFlds;
      BufTm = parameters.BufTm;
      TrgOps = parameters.TrgOps;
      IntgPd = parameters.IntgPd;
    }
  }
}
