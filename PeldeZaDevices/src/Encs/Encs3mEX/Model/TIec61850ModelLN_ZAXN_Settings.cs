/*
 * Builds a logical node of type ZAXN: measurements (Vol, Amp), nameplate and health data, Boolean
 * alarm flags and three analogue thresholds. Each child is constructed from the same model and
 * named, and then the edition and the inherited IsSupportCorporateProfile flag decide which of
 * them go into Nodes and in what order. Edition 1 lists just Vol and Amp. Later editions add
 * nameplate and health data first, and with the flag set they also add the ten flags before Vol
 * and the thresholds after Amp.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model {
  [DataContract]
  public class TIec61850ModelLN_ZAXN_Settings : TIec61850ModelCDC_NodeLN {
    public TIec61850ModelCDC_MV_Settings Vol { get; set; }     //входное напряжение
    public TIec61850ModelCDC_MV_Settings Amp { get; set; }     //входной ток источника
    public TIec61850ModelCDC_DPL_Settings EEName { get; set; }    //Вендор
    public TIec61850ModelCDC_ENS_Settings EEHealth { get; set; }   //состояние прибора
    public TIec61850ModelCDC_INS_Settings OpTmh { get; set; }     //наработка

    public TIec61850ModelCDC_SPS_Settings VolLoss { get; set; }     //Пропадание напряжения              true,false
    public TIec61850ModelCDC_SPS_Settings VolHi { get; set; }       //Напряжение за верхней границей     true,false
    public TIec61850ModelCDC_SPS_Settings VolLo { get; set; }       //Напряжение за нижней границей      true,false
    public TIec61850ModelCDC_SPS_Settings PulsHi { get; set; }      //Амплитуда пульсаций высока         true,false
    public TIec61850ModelCDC_SPS_Settings InsWarn { get; set; }         //Сопротивление изоляции низкое      true,false
    public TIec61850ModelCDC_SPS_Settings InsAlm { get; set; }      //Сопротивление изоляции критично    true,false
    public TIec61850ModelCDC_SPS_Settings InsSupFail { get; set; }   //Сбой измерени сопротивлени изоляции
    public TIec61850ModelCDC_SPS_Settings Alm { get; set; }
    public TIec61850ModelCDC_SPS_Settings DistAlm { get; set; }      //Отказ в устройстве или в связи
    public TIec61850ModelCDC_SPS_Settings FedFail1 { get; set; }     //Сбой питани выходного фидера 1 true,false

    public TIec61850ModelCDC_ASG_Settings VolHiVal { get; set; }       //Допустимое напряжение повыш
    public TIec61850ModelCDC_ASG_Settings VolLoVal { get; set; }       //Допустимое напряжение пониж
    public TIec61850ModelCDC_ASG_Settings PulsVal { get; set; }      //Критерий пульсаций

    public TIec61850ModelLN_ZAXN_Settings(Encs3mEXModel model)
      : base(model) {
      // Common is assigned to the inherited property but is not added to Nodes in either branch
      // below.
      Common = new TIec61850ModelLN_Common_Settings(model) {
	Name = "Common"
      };

      Vol = new TIec61850ModelCDC_MV_Settings(model) {
	Name = "Vol"
      };

      Amp = new TIec61850ModelCDC_MV_Settings(model) {
	Name = "Amp"
      };

      EEName = new TIec61850ModelCDC_DPL_Settings(model) {
	Name = "EEName"
      };

      EEHealth = new TIec61850ModelCDC_ENS_Settings(model) {
	Name = "EEHealth"
      };

      OpTmh = new TIec61850ModelCDC_INS_Settings(model) {
	Name = "OpTmh"
      };

      // These ten SPS flags and the three ASG thresholds further down are built for every model.
      // Only the later-edition branch with IsSupportCorporateProfile true lists them.
      VolLoss = new TIec61850ModelCDC_SPS_Settings(model) {
	Name = "VolLoss"
      };

      VolHi = new TIec61850ModelCDC_SPS_Settings(model) {
	Name = "VolHi"
      };

      VolLo = new TIec61850ModelCDC_SPS_Settings(model) {
	Name = "VolLo"
      };

      PulsHi = new TIec61850ModelCDC_SPS_Settings(model) {
	Name = "PulsHi"
      };

      InsWarn = new TIec61850ModelCDC_SPS_Settings(model) {
	Name = "InsWarn"
      };

      InsAlm = new TIec61850ModelCDC_SPS_Settings(model) {
	Name = "InsAlm"
      };

      InsSupFail = new TIec61850ModelCDC_SPS_Settings(model) {
	Name = "InsSupFail"
      };

      Alm = new TIec61850ModelCDC_SPS_Settings(model) {
	Name = "Alm"
      };

      DistAlm = new TIec61850ModelCDC_SPS_Settings(model) {
	Name = "DistAlm"
      };

      FedFail1 = new TIec61850ModelCDC_SPS_Settings(model) {
	Name = "FedFail1"
      };

      VolHiVal = new TIec61850ModelCDC_ASG_Settings(model) {
	Name = "VolHiVal"
      };

      VolLoVal = new TIec61850ModelCDC_ASG_Settings(model) {
	Name = "VolLoVal"
      };

      PulsVal = new TIec61850ModelCDC_ASG_Settings(model) {
	Name = "PulsVal"
      };

      // A null Standart or Edition 1 leaves this node with exactly two children, Vol and Amp.
      // EEName, EEHealth and OpTmh are not listed in that case.
      if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1) {
	Nodes.Add(Vol);
	Nodes.Add(Amp);
      } else {
	// For later editions the count is 5 when IsSupportCorporateProfile is false (EEName, EEHealth,
	// OpTmh, Vol, Amp). It is 18 when the flag is true: the 3 entries, 10 flags, Vol and Amp, then
	// 3 thresholds.
	Nodes.Add(EEName);
	Nodes.Add(EEHealth);
	Nodes.Add(OpTmh);

	if (IsSupportCorporateProfile) {
	  Nodes.Add(VolLoss);
	  Nodes.Add(VolHi);
	  Nodes.Add(VolLo);
	  Nodes.Add(PulsHi);
	  Nodes.Add(InsWarn);
	  Nodes.Add(InsAlm);
	  Nodes.Add(InsSupFail);
	  Nodes.Add(Alm);
	  Nodes.Add(DistAlm);
	  Nodes.Add(FedFail1);
	}

	Nodes.Add(Vol);
	Nodes.Add(Amp);

	// The flag is read a second time here, so the thresholds land after Vol and Amp instead of
	// beside the alarm flags. Both checks read the same inherited member.
	if (IsSupportCorporateProfile) {
	  Nodes.Add(VolHiVal);
	  Nodes.Add(VolLoVal);
	  Nodes.Add(PulsVal);
	}
      }
    }
  }
}
