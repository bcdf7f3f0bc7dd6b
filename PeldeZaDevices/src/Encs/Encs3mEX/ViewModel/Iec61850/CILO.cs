/*
 * Assembles this logical node's data objects: the constructor creates two status objects and one
 * control marked as corporate profile and edition 2.0 onward, then calls Init. InitNodes adds the
 * statuses to Nodes, adds the control only when the profile is supported, then refreshes support
 * on each added node.
 */
using System.Collections.Generic;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;

public class CILO : COMMON
{
    public override LogicalNodeType LnType => LogicalNodeType.CILO;

    /// <summary>
    /// The status of release of open command.
    /// </summary>
    public SinglePointStatus EnaOpn { get; set; }

    /// <summary>
    /// The status of release of close command.
    /// </summary>
    public SinglePointStatus EnaCls { get; set; }

    /// <summary>
    /// Reset open enable.
    /// </summary>
    public SPC RelayOperation { get; set; }

    private List<CDC> CorporateProfileCDC { get; set; }

    public CILO(LogicalDevice parentNode) : this(parentNode, false)
    {
    }

    public CILO(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
    {
        EnaOpn = new(this, nameof(EnaOpn), true);
        EnaCls = new(this, nameof(EnaCls), true);
        // Published as "RelOp", not under its property name.
        RelayOperation = new(this, "RelOp", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };

        CorporateProfileCDC = new();
        CorporateProfileCDC.Add(RelayOperation);

        Init();
    }

    public override void InitNodes()
    {
        base.InitNodes();

        foreach (CDC cdc in CorporateProfileCDC)
        {
            // Set before InitNodes so the control's children are built with the current profile
            // flag.
            cdc.IsExData = IsCorporateProfileEnable;
            cdc.InitNodes();
        }

        Nodes.Add(EnaOpn);
        Nodes.Add(EnaCls);

        if (IsSupportCorporateProfile)
        {
            Nodes.Add(RelayOperation);
        }

        Nodes.ForEach(x => x.UpdateSupport());
    }
}
