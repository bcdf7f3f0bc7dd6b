/*
 * Builds the IEC 61850 part of the view model from the stored settings model. The entry point
 * ModelToVModelIec61850Model goes down through logical devices and then logical nodes, creating a
 * view-model object for each node type it recognises. The data-set methods then resolve stored
 * parameters against the finished tree, so the logical devices have to be loaded before any data
 * set is converted. The shared reCreate flag decides whether each target collection or model is
 * replaced with a new instance or just cleared and reused.
 */
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Devices.Enmu.ViewModel;
using PeldeZa.Devices.Enmu.ViewModel.Iec61850;
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace PeldeZa.Devices.Enmu
{
  /// <summary>
  /// Класс преобразует в одном для представление(ViewModel) в другое для сохранения(Model). 
  /// </summary>
  public partial class EnmuV01Parser : EnmuParser
  {
 
    #region ModelToVModel Iec61850
    /// <summary>
    /// Maps the stored node's LN_Type byte to a new view-model node bound to ldVM, or returns null
    /// when nothing matches. The checks run in order and the first match returns. A match needs two
    /// things: the settings version supports that node type, and LN_Type equals its CTypeLN_V02
    /// value. Eighteen types produce an object: LPHD, LLN0, PTOC, PTRC, RBRF, CILO, CSWI, GGIO,
    /// MMTR, MMXN, MMXU, MSQI, XCBR, XSWI, TCTR, TVTR, ZAXN and ZBAT. For example, a PTOC byte
    /// under a version without PTOC support falls through to null.
    /// </summary>
    public virtual LogicalNode ModelToVModelIec61850ModelLogicalNodeCreate(TIec61850ModelCDC_NodeLN lnM, LogicalDevice ldVM)
    {
      // Version support is tested before the type, so a node type the current SettingsVersion does
      // not support is never created, even when its byte matches.
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_LPHD(_viewModel.SettingsVersion) && lnM.LN_Type == (Byte)EnmuConstants.CTypeLN_V02.LPHD)
      {
        return new LPHD(ldVM);
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_LLN0(_viewModel.SettingsVersion) && lnM.LN_Type == (Byte)EnmuConstants.CTypeLN_V02.LLN0)
      {
        return new LLN0(ldVM);
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PDIF(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PDIR(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PDIS(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PDOP(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PDUP(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PFRC(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PHAR(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PHIZ(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PIOC(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PMRI(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PMSS(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_POPF(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PPAM(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PSCH(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PSDE(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PTEF(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      // PTOC is the first protection-group type here that yields a node. The neighbouring
      // supported checks for the other protection types never compare LN_Type.
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PTOC(_viewModel.SettingsVersion) && lnM.LN_Type == (Byte)EnmuConstants.CTypeLN_V02.PTOC)
      {
        return new PTOC(ldVM);
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PTOF(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PTOV(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PTRC(_viewModel.SettingsVersion) && lnM.LN_Type == (Byte)EnmuConstants.CTypeLN_V02.PTRC)
      {
        return new PTRC(ldVM);
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PTTR(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PTUC(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PTUV(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PUPF(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PTUF(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PVOC(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PVPH(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PZSU(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_RDRE(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_RADR(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_RBDR(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_RDRS(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_RBRF(_viewModel.SettingsVersion) && lnM.LN_Type == (Byte)EnmuConstants.CTypeLN_V02.RBRF)
      {
        return new RBRF(ldVM);
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_RDIR(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_RFLO(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_RPSB(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_RREC(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_RSYN(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_CALH(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_CCGR(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_CILO(_viewModel.SettingsVersion) && lnM.LN_Type == (Byte)EnmuConstants.CTypeLN_V02.CILO)
      {
        return new CILO(ldVM);
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_CPOW(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_CSWI(_viewModel.SettingsVersion) && lnM.LN_Type == (Byte)EnmuConstants.CTypeLN_V02.CSWI)
      {
        return new CSWI(ldVM);
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_GAPC(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_GGIO(_viewModel.SettingsVersion) && lnM.LN_Type == (Byte)EnmuConstants.CTypeLN_V02.GGIO)
      {
        return new GGIO(ldVM);
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_GSAL(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_IARC(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_IHMI(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ITCI(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ITMI(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ANCR(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ARCO(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ATCC(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_AVCO(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_MDIF(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_MHAI(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_MHAN(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_MMTR(_viewModel.SettingsVersion) && lnM.LN_Type == (Byte)EnmuConstants.CTypeLN_V02.MMTR)
      {
        return new MMTR(ldVM);
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_MMXN(_viewModel.SettingsVersion) && lnM.LN_Type == (Byte)EnmuConstants.CTypeLN_V02.MMXN)
      {
        return new MMXN(ldVM);
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_MMXU(_viewModel.SettingsVersion) && lnM.LN_Type == (Byte)EnmuConstants.CTypeLN_V02.MMXU)
      {
        return new MMXU(ldVM);
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_MSQI(_viewModel.SettingsVersion) && lnM.LN_Type == (Byte)EnmuConstants.CTypeLN_V02.MSQI)
      {
        return new MSQI(ldVM);
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_MSTA(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_SARC(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_SIMG(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_SIML(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_SPDC(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_XCBR(_viewModel.SettingsVersion) && lnM.LN_Type == (Byte)EnmuConstants.CTypeLN_V02.XCBR)
      {
        return new XCBR(ldVM);
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_XSWI(_viewModel.SettingsVersion) && lnM.LN_Type == (Byte)EnmuConstants.CTypeLN_V02.XSWI)
      {
        return new XSWI(ldVM);
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_TCTR(_viewModel.SettingsVersion) && lnM.LN_Type == (Byte)EnmuConstants.CTypeLN_V02.TCTR)
      {
        return new TCTR(ldVM);
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_TVTR(_viewModel.SettingsVersion) && lnM.LN_Type == (Byte)EnmuConstants.CTypeLN_V02.TVTR)
      {
        return new TVTR(ldVM);
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_YEFN(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_YLTC(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_YPSH(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_YPTR(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZAXN(_viewModel.SettingsVersion) && lnM.LN_Type == (Byte)EnmuConstants.CTypeLN_V02.ZAXN)
      {
        return new ZAXN(ldVM);
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZBAT(_viewModel.SettingsVersion) && lnM.LN_Type == (Byte)EnmuConstants.CTypeLN_V02.ZBAT)
      {
        return new ZBAT(ldVM);
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZBSH(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZCAB(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZCAP(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZCON(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZGEN(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZGIL(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZLIN(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZMOT(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZREA(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZRRC(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZSAR(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZTCF(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZTCR(_viewModel.SettingsVersion))
      {
        new Exception();
      }
      // Reached when the type byte is unknown or unsupported for this version. Callers treat null
      // as "skip this node".
      return null;
    }

    /// <summary>
    /// Fills one view-model logical device from its stored counterpart, converting each stored
    /// logical node in ListLn order.
    /// </summary>
    public virtual void ModelToVModelIec61850ModelLogicalDevice(TIec61850Model_LogicalDevice ldM, LogicalDevice ldVM)
    {
      ldVM.Name = ldM.Name;
      // Each stored node goes through three steps: create the typed object, fill it from the
      // model, and attach it. Filling happens before the node is added, so observers of the Nodes
      // collection see a completed node.
      foreach (TIec61850ModelCDC_NodeLN lnM in ldM.ListLn)
      {
        LogicalNode lnVM = ModelToVModelIec61850ModelLogicalNodeCreate(lnM, ldVM);
        // Node types that cannot be created are dropped silently, so the device can end up with
        // fewer nodes than ListLn.
        if (lnVM == null) continue;
        ModelToVModelIec61850ModelLogicalNode(lnM, lnVM);
        // The node is attached through its own ParentNode rather than through ldVM directly. Where
        // it ends up therefore depends on the parent the create method gave it, which is ldVM for
        // every type created above.
        lnVM.ParentNode.Nodes.Add(lnVM);            
      }
    }

    /// <summary>
    /// Rebuilds the list of logical devices on modelVM from Ld_Settings, keeping the stored order.
    /// </summary>
    public virtual void ModelToVModelIec61850ModelLogicalDevices(TIec61850SettingsModel modelM, ModelClass modelVM)
    {
      // With reCreate the collection is replaced with a new one, so anything bound to the old
      // instance stops receiving updates. Without it, the existing collection is emptied and
      // refilled.
      if (reCreate) modelVM.ListLogicalDevices = new System.Collections.ObjectModel.ObservableCollection<LogicalDevice>();
      modelVM.ListLogicalDevices.Clear();
      foreach (TIec61850Model_LogicalDevice ldM in modelM.Ld_Settings)
      {
        // Entries with a null or empty Name are skipped. Skipping shifts the positions of later
        // devices, and data-set parameters look devices up by that position in ListLogicalDevices.
        // For example, if stored entry 0 is unnamed, stored entry 1 becomes index 0.
        if (!String.IsNullOrEmpty(ldM.Name))
        {
          // The device is bound to the owning Iec61850Model. Its Nodes are cleared before filling,
          // so only the converted nodes remain.
          LogicalDevice ldVM = new LogicalDevice(_viewModel.Iec61850Model) { Name = ldM.Name };
          ldVM.Nodes.Clear();
          ModelToVModelIec61850ModelLogicalDevice(ldM, ldVM);
          modelVM.ListLogicalDevices.Add(ldVM);
        }
      }
    }

    /// <summary>
    /// Top-level entry for the device tree. It has to run before the data-set conversion, because
    /// parameter lookup reads ListLogicalDevices from the model it builds.
    /// </summary>
    public virtual void ModelToVModelIec61850Model()
    {
      // With reCreate a new ModelClass replaces the previous one, and the logical devices are then
      // built into that new instance.
      if (reCreate) _viewModel.Iec61850Model.Model = new ModelClass(_viewModel.Iec61850Model);
      ModelToVModelIec61850ModelLogicalDevices(_model.Iec61850.Model, _viewModel.Iec61850Model.Model);
    }

    #endregion

    #region ModelToVModel Iec61850 DataSet
    /// <summary>
    /// Resolves one stored data-set parameter to a node in the current view-model tree. Ld picks
    /// the logical device by its position, and Path is split on '$'. The first part names a
    /// top-level node of that device, the second is the functional constraint's short text, and the
    /// rest walk down child nodes. For example, "LN1$ST$Pos$stVal" finds LN1 and reads the
    /// constraint from "ST", then descends through Pos and stVal. Any failed step returns null.
    /// </summary>
    public virtual DataSetParameter ModelToVModelIec61850DataSetParameterFind(TIec61850SettingsDataSetParameter parameterM) {
        // Ld is only checked against the upper bound of the list of named logical devices.
        if (parameterM.Ld < _viewModel.Iec61850Model.Model.ListLogicalDevices.Count()) {
            LogicalDevice l = _viewModel.Iec61850Model.Model.ListLogicalDevices[parameterM.Ld];
            if (l != null) {
                String[] spl = parameterM.Path.Split('$');
                // A path needs at least three parts. Something like "LN1$ST", which names no data
                // inside the node, resolves to null.
                if (spl.Length > 2) {
                  ModelNode node = l.Nodes.Where(n => n.Name == spl[0]).FirstOrDefault();
                  if (node == null) return null;
                  // найти  FunctionalConstrain по ShortDescription
                  EnumDescriptor fcDescr = ViewModel.Iec61850.FunctionalConstrain.ListFunctionalConstrain.Where(f => f.ShortDescription == spl[1]).FirstOrDefault();
                  // If the short text matches no known constraint, fc stays None. The descent then
                  // accepts only children whose own TypeFC is None.
                  TypeFunctionalConstrain fc = TypeFunctionalConstrain.None;
                  if (fcDescr != null)
                    fc = (TypeFunctionalConstrain)fcDescr.EnumIndex;
                  // вырезать из path первые два элеметна
                  spl = spl.Skip(2).ToArray();
                  // найти в списке соответсвующий узел
                  foreach (String name in spl) {
                    // At each level the first child is taken whose name matches and whose
                    // constraint either equals fc or is None. Untyped intermediate nodes therefore
                    // pass under any constraint. If several children share a name, list order
                    // decides which one is used.
                    node = node.Nodes.Where(n => n.Name == name && (n.TypeFC == fc || n.TypeFC == TypeFunctionalConstrain.None)).FirstOrDefault();
                    if (node == null) return null;
                  }
                  // The parameter stores the resolved leaf (or deeper) node together with the
                  // constraint read from the path, not the node's own TypeFC.
                  return new DataSetParameter(node, fc);
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Rebuilds a data set's parameter list from the stored parameters, keeping their order.
    /// </summary>
    public virtual void ModelToVModelIec61850DataSetParameters(TIec61850SettingsDataSet dataSetM, DataSet dataSetVM) {
      // As with the device list, reCreate swaps in a new collection before the clear, so existing
      // bindings to the old collection are detached.
      if (reCreate) dataSetVM.Nodes = new System.Collections.ObjectModel.ObservableCollection<DataSetParameter>();
      dataSetVM.Nodes.Clear();
      foreach (TIec61850SettingsDataSetParameter parmM in dataSetM.Parameters) {
        DataSetParameter parmVM = ModelToVModelIec61850DataSetParameterFind(parmM);
        // Parameters whose path no longer resolves in the current tree are left out. The
        // view-model data set can therefore be shorter than dataSetM.Parameters, and saving it
        // back would not reproduce them.
        if (parmVM != null) dataSetVM.Nodes.Add(parmVM);
      }
    }

    /// <summary>
    /// Converts one stored data set. It first selects the owning logical device and logical node
    /// from the data set's own choice lists, then copies the name, then resolves the parameters.
    /// </summary>
    public virtual void ModelToVModelIec61850DataSet(TIec61850SettingsDataSet dataSetM, DataSet dataSetVM) {
      // dataSetM.Ld is used directly as an index into ListLd, with no range check here, unlike the
      // parameter lookup.
      dataSetVM.Ld = dataSetVM.ListLd[dataSetM.Ld];
      // The logical node is matched on both its type byte (Ln) and its instance number (Ln_i). If
      // no entry in ListLn has that pair, Ln becomes null.
      dataSetVM.Ln = dataSetVM.ListLn.Select(l => (LogicalNode)l).Where(l => (Byte)l.LnType == dataSetM.Ln && l.InstanceID == dataSetM.Ln_i).FirstOrDefault();
      dataSetVM.Name = dataSetM.Name;
      // Parameters are resolved through each parameter's own Ld and Path against the whole model,
      // not through the Ld and Ln selected above.
      ModelToVModelIec61850DataSetParameters(dataSetM, dataSetVM);
    }
    #endregion  
  }
}
