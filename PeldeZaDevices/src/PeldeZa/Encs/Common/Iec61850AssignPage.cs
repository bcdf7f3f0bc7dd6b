/*
 * Wizard page for one IEC 61850 mapping category (DI, AI or DO), fixed at construction. Its
 * description, object collection and proxy list all come from a shared importer through the same
 * type switch, with DI as fallback. Context-menu commands set or clear the selected parameters.
 * Each navigation re-evaluates whether a new input proxy may still be offered, and finishing is
 * delegated to the importer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Properties;
using EnsCommon;
using DelegateCommand = EnsCommon.DelegateCommand;

namespace PeldeZa.Encs.Common
{
	public class Iec61850AssignPage : WizardPageControl
	{
		private Iec61850FileImporter _importer;
		private Iec61850MappingParameterTypeEnum _type;

		public DelegateCommand SetNewParametersCommand { get; set; }
		public DelegateCommand UnSetParametersCommand { get; set; }
		public List<ContextMenuItem> ContextMenuItems { get; set; }

		/// <summary>
		/// Text bound for the page; unknown types show the DI text.
		/// </summary>
		public String StepDescription
		{
			get
			{
				String description;
				switch (_type)
				{
					case Iec61850MappingParameterTypeEnum.DI:
						description = Localization.DiMappingSettings ?? "";
						break;
					case Iec61850MappingParameterTypeEnum.AI:
						description = Localization.AiMappingSettings ?? "";
						break;
					case Iec61850MappingParameterTypeEnum.DO:
						description = Localization.DoMappingSettings ?? "";
						break;
					default:
						description = Localization.DiMappingSettings;
						break;
				}
				return description;
			}
		}

		public ObservableCollection<Iec61850MappingParameter> Objects
		{
			get
			{
				ObservableCollection<Iec61850MappingParameter> objects;
				switch (_type)
				{
					case Iec61850MappingParameterTypeEnum.DI:
						objects = _importer.ObjectsDI;
						break;
					case Iec61850MappingParameterTypeEnum.AI:
						objects = _importer.ObjectsAI;
						break;
					case Iec61850MappingParameterTypeEnum.DO:
						objects = _importer.ObjectsDO;
						break;
					default:
						objects = _importer.ObjectsDI;
						break;
				}
				return objects;
			}
		}

		public Iec61850AssignPage(Iec61850FileImporter importer, Iec61850MappingParameterTypeEnum type)
		{
			this._type = type;
			this._importer = importer;

			Control = new Iec61850AssignPageView()
			{
				assignPage = this
			};

			// The command parameter is ignored; the handlers read the items from the command's
			// sender instead.
			SetNewParametersCommand = new DelegateCommand(p => SetNewParameters());
			UnSetParametersCommand = new DelegateCommand(p => UnSetNewParameters());

			ContextMenuItems = new List<ContextMenuItem>();

			ContextMenuItems.Add(new ContextMenuItem(Localization.SetNewParameters, SetNewParametersCommand));
			ContextMenuItems.Add(new ContextMenuItem(Localization.Clear, UnSetParametersCommand));
		}

		/// <summary>
		/// sender must be null or an IList whose items are all Iec61850MappingParameter; any other
		/// item makes the foreach cast throw.
		/// </summary>
		public void SetNewParameters()
		{
			IList objects = (IList)SetNewParametersCommand.sender;
			if (objects == null)
				return;

			foreach (Iec61850MappingParameter parameter in objects)
			{
				parameter.SetSelectedParameterNew();
			}
		}

		/// <summary>
		/// Mirrors SetNewParameters, returning each selected parameter to the not-set state.
		/// </summary>
		public void UnSetNewParameters()
		{
			IList objects = (IList)UnSetParametersCommand.sender;
			if (objects == null)
				return;

			foreach (Iec61850MappingParameter parameter in objects)
			{
				parameter.SetSelectedParameterNotSet();
			}
		}

		public override void AfterNavigate()
		{
			base.AfterNavigate();

			List<Iec61850InputParameterProxy> list;

			switch (_type)
			{
				case Iec61850MappingParameterTypeEnum.DI:
					list = _importer.ListDI;
					break;
				case Iec61850MappingParameterTypeEnum.AI:
					list = _importer.ListAI;
					break;
				case Iec61850MappingParameterTypeEnum.DO:
					list = _importer.ListDO;
					break;
				default:
					list = _importer.ListDI;
					break;
			}

			// Only Set entries count toward MaxCount: with MaxCount 8, seven Set entries still
			// offer New, and an eighth turns it to UnUse.
			var countUsed = list.Count(x => x.Type == Iec61850InputParameterProxyTypeEnum.Set);

			if (countUsed < _importer.MaxCount)
			{
				_importer.InputParameterProxyNew.Type = Iec61850InputParameterProxyTypeEnum.New;
			}
			else
			{
				_importer.InputParameterProxyNew.Type = Iec61850InputParameterProxyTypeEnum.UnUse;
			}

			// Raises the change so bindings reread the description after navigation.
			OnPropertyChanged("StepDescription");
		}

		/// <summary>
		/// The wizard can move on only when this page's category has at least one object.
		/// </summary>
		public override bool IsReady()
		{
			return Objects.Count > 0;
		}

		public override void Finish()
		{
			_importer.Finish();
		}

	}
}
