using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;

/// <summary>
/// CSWI node. Its data objects are built once in the constructor. InitNodes only picks which of
/// them are listed for the active edition and which are mandatory.
/// </summary>
public class SwitchController : COMMON
{
    public override LogicalNodeType LnType => LogicalNodeType.CSWI;

    /// <summary>
    /// The primary conducting equipment position (e.g. open, close).
    /// </summary>
    public DoublePointControl Pos { get; set; }

    /// <summary>
    /// The conducting equipment position of phase A (e.g. open, close).
    /// </summary>
    public DoublePointControl PosA { get; set; }

    /// <summary>
    /// The conducting equipment position of phase B (e.g. open, close).
    /// </summary>
    public DoublePointControl PosB { get; set; }

    /// <summary>
    /// The conducting equipment position of phase C (e.g. open, close).
    /// </summary>
    public DoublePointControl PosC { get; set; }

    /// <summary>
    /// The open operation, or operation forward.
    /// </summary>
    public ACT OpOpn { get; set; }

    /// <summary>
    /// The close operation, or operation backward.
    /// </summary>
    public ACT OpCls { get; set; }

    /// <summary>
    /// The lock key status.
    /// </summary>
    public SinglePointStatus LocKey { get; set; }

    /// <summary>
    /// The local or remote control authorization status.
    /// </summary>
    public SinglePointStatus LocControl { get; set; }

    /// <summary>
    /// The select status related to the open command.
    /// </summary>
    public SinglePointStatus SelOpn { get; set; }

    /// <summary>
    /// The select status related to the close command.
    /// </summary>
    public SinglePointStatus SelCls { get; set; }

    /// <summary>
    /// The resetable count of controls with operate.
    /// </summary>
    public INC OpCntRs_ed2_0 { get; set; }

    /// <summary>
    /// The local station selection.
    /// </summary>
    public SPC LocSta { get; set; }

    public SwitchController(LogicalDevice parentNode) :this(parentNode, false)
    {
    }

    public SwitchController(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
    {
        Pos = new(this, nameof(Pos), true);
        PosA = new(this, nameof(PosA));
        PosB = new(this, nameof(PosB));
        PosC = new(this, nameof(PosC));
        OpOpn = new(this, nameof(OpOpn));
        OpCls = new(this, nameof(OpCls));
        LocKey = new(this, nameof(LocKey));
        // The property name differs from the data-object name "Loc". Keep the string rather than
        // nameof, or the object's name changes.
        LocControl = new(this, "Loc");
        SelOpn = new(this, nameof(SelOpn));
        SelCls = new(this, nameof(SelCls));
        // The suffix marks an object listed only in the Edition 2 branch. The object itself is
        // still named "OpCntRs".
        OpCntRs_ed2_0 = new(this, "OpCntRs");
        LocSta = new(this, nameof(LocSta));

        // Called only after every data object is assigned, because InitNodes dereferences all of
        // them.
        Init();
    }

    public override void InitNodes()
    {
        base.InitNodes();

        // Edition 1 lists only the positions and the operate objects. Lock, select, counter and
        // local-station objects appear only from Edition 2 on.
        if (Edition == EditionEnum.edition1)
        {
            Nodes.Add(Pos);
            Nodes.Add(PosA);
            Nodes.Add(PosB);
            Nodes.Add(PosC);
            Nodes.Add(OpOpn);
            Nodes.Add(OpCls);
        }
        else
        {
            // These flags are assigned, not just set to true. A later InitNodes call with the
            // profile disabled therefore makes these objects optional again.
            LocKey.Mandatory = IsCorporateProfileEnable;
            LocControl.Mandatory = IsCorporateProfileEnable;
            OpOpn.Mandatory = IsCorporateProfileEnable;
            OpCls.Mandatory = IsCorporateProfileEnable;
            LocSta.Mandatory = IsCorporateProfileEnable;

            Nodes.Add(LocKey);
            Nodes.Add(LocControl);
            Nodes.Add(OpOpn);
            Nodes.Add(SelOpn);
            Nodes.Add(OpCls);
            Nodes.Add(SelCls);
            Nodes.Add(OpCntRs_ed2_0);
            Nodes.Add(LocSta);
            Nodes.Add(Pos);
            Nodes.Add(PosA);
            Nodes.Add(PosB);
            Nodes.Add(PosC);
        }

        // Runs after all Mandatory assignments and Adds, so each listed object's support reflects
        // the final flags.
        Nodes.ForEach(x => x.UpdateSupport());
    }
}
