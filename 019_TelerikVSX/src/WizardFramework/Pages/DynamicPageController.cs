/*
 * Drives a page built from field descriptions. Init creates one wizard control per field, gives
 * each control the gathered data renamed to its input names, and wires control events back to the
 * page. When a control requests synchronization, every other control with an input name among that
 * control's collected values is reinitialized. Requests raised during Init or during another sync
 * are queued and handled afterwards. The page's validity and busy state are derived from all of
 * its controls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;
using Telerik.WizardFramework.UI;
using Telerik.VSX.WizardEngine.UI;
using Telerik.VSX.WizardEngine.Controls;

namespace Telerik.VSX.WizardFramework.Pages
{
    /// <summary>
    /// Represents a scenario wizard page manager for a dynamic page, created in the final page of a page set.
    /// </summary>
    internal class DynamicPageController: ScenarioPageController<IDynamicPageUI>, IScenarioWizardPage
    {
        private const string MissingArgumentsFormatString = "Missing control arguments in the Global Data Dictionary: {0}";

        /// <summary>
        /// Guards CreateFields, so a repeated Init does not create and add the controls again.
        /// </summary>
        private bool fieldsCreated = false;

        private IDictionary<IWizardControl, FieldInfo> wizardControls = new Dictionary<IWizardControl, FieldInfo>();
        private bool initializing;
        /// <summary>
        /// Controls whose sync request was deferred, handled first-in first-out by EnsureSync.
        /// </summary>
        private List<ISyncInitiator> syncRequesters = new List<ISyncInitiator>();
        /// <summary>
        /// Set while a sync pass runs, so a request raised by a reinitialized control is queued
        /// instead of nesting.
        /// </summary>
        bool syncPending;

        private PageInfo pageInfo;
        private IPropertyDataDictionary allGatheredData;

        public IDictionary<IWizardControl, FieldInfo> WizardControls => wizardControls;

        private CreateControl controlCreator;

        /// <summary>
        /// Defaults to CreateWizardControl and can be replaced; CreateFields calls it once per
        /// field.
        /// </summary>
        internal CreateControl ControlCreator
        {
            get
            {
                if (controlCreator == null)
                {
                    controlCreator = fi => CreateWizardControl(fi);
                }  
                return controlCreator;
            }
            set { controlCreator = value; }
        }

        private PageInfo PageInfo
        {
            get
            {
                if (pageInfo == null)
                {
                    pageInfo = (PageInfo) base.PageDefinition;
                }
                return pageInfo;
            }
        }

        public override void Init(IWizardPageDef pageDefinition, IWizardContext wizardControlContext, IPropertyDataDictionary allGatheredData)
		{
            // Set before the controls exist, so sync requests raised while they are created or
            // initialized wait until every control has its data.
            initializing = true;
			base.Init(pageDefinition, wizardControlContext, allGatheredData);

			this.allGatheredData = allGatheredData;
            this.pageInfo = (PageInfo)pageDefinition;

            EnsureFieldsCreated();
            InitControls();
            initializing = false;

            // Handles the requests queued during initialization, now that initializing is false.
            EnsureSync();
		}


        public override IPropertyDataDictionary GetData()
        {
            IPropertyDataDictionary toRet = new PropertyDataDictionary();
			// Every control writes into one dictionary, so a key written by two controls keeps the
			// value written last.
			foreach (KeyValuePair<IWizardControl, FieldInfo> kvp in WizardControls)
			{
				kvp.Key.PopulateCollectedValues(toRet);
			}
			return toRet;
        }

        public override StopProcessingResult StopProcessing(bool force)
        {
            // If a child control is not with valid state, do
            // not allow the wizard navigation to proceed.
            StringBuilder failureDesc = new StringBuilder();
            bool success = true; 
            foreach (KeyValuePair<IWizardControl, FieldInfo> kvp in WizardControls)
			{
                var stopProcessingResult = kvp.Key.StopProcessing();
                // When forced, StopProcessing is still called on every control, but failures are
                // neither collected nor returned.
                if(!force && !stopProcessingResult.Success) 
                {
                    failureDesc.AppendLine(stopProcessingResult.FailureDescription);
                }
                // One failing control fails the page, while every control is still visited.
                success &= stopProcessingResult.Success;
			}

            if (force)
            {
                return StopProcessingResult.OK;
            }

            return new StopProcessingResult{Success = success, FailureDescription = failureDesc.ToString()};
        }

        public override void PostAddToControls()
        {
            base.PostAddToControls();
            foreach (var ctrl in WizardControls.Keys)
            {
                ctrl.PostAddToControls();
            }
        }

        protected override IDynamicPageUI CreateUI()
        {
            return new DynamicPageUI();
        }

        /// <summary>
        /// An editor type with a registered control type is built by reflection, with the field
        /// info as constructor argument. Any other editor type gets a CustomWizardControl.
        /// </summary>
        private static IWizardControl CreateWizardControl(FieldInfo fieldInfo)
        {
            var wizardControls = WizardControlResolver.Instance.WizardControls;

            if (wizardControls.ContainsKey(fieldInfo.Editor.Type))
            {
                return (IWizardControl)Activator.CreateInstance(wizardControls[fieldInfo.Editor.Type], fieldInfo);
            }

            return new CustomWizardControl(fieldInfo);
        }

        private void InitControls()
        {
            foreach (KeyValuePair<IWizardControl, FieldInfo> kvp in WizardControls)
			{
				IPropertyDataDictionary remappedData = GetControlRemappedData(allGatheredData, kvp.Value.Input);
				kvp.Key.Init(remappedData, WizardContext);
			}
        }

        private void EnsureSync()
        {
            if (syncRequesters.Count == 0)
            {
                return;
            }
            while (syncRequesters.Count != 0)
            {
                // The request is removed before it is handled, so the nested EnsureSync at the end
                // of Control_SyncNeeded cannot handle it again.
                var initiator = syncRequesters[0];
                syncRequesters.RemoveAt(0);
                Control_SyncNeeded(initiator, null);
            }
        }

        private void Control_SyncNeeded(object sender, EventArgs e)
        {
            if (syncPending)
            {
                syncRequesters.Add((ISyncInitiator) sender);
                return;
            }

            if (initializing)
            {
                syncRequesters.Add((ISyncInitiator) sender);
                return;
            }

            syncPending = true;

            // Working copy built from the gathered data, which MergeDictionary then overwrites
            // with the sender's collected values, so the sender's current values win on shared
            // keys.
            IPropertyDataDictionary allPageDefinitionPropertyData = new PropertyDataDictionary();
            Dispatcher.MergePropertyData(allPageDefinitionPropertyData, allGatheredData);
            IPropertyDataDictionary controlCollectedValuesDictionary = new PropertyDataDictionary();
            ((IWizardControl)sender).PopulateCollectedValues(controlCollectedValuesDictionary);
            MergeDictionary(controlCollectedValuesDictionary, allPageDefinitionPropertyData);

			foreach (KeyValuePair<IWizardControl, FieldInfo> kvp in WizardControls)
			{
                // The requesting control is never reinitialized by its own request.
                if (kvp.Key == sender) continue;

				// If the sender outputs Table and a control's inputs are Table and Server, the
				// control is reinitialized and receives both values that exist in the working
				// copy.
				if (IsReInitNeeded(controlCollectedValuesDictionary, kvp.Value.Input))
				{
					IPropertyDataDictionary remappedData = GetControlRemappedData(allPageDefinitionPropertyData, kvp.Value.Input);
					kvp.Key.ReInit(remappedData, WizardContext);
				}
			}

            OnValidStateChanged(EventArgs.Empty);
            // Cleared before draining, so the queued requests can run instead of being queued
            // again.
            syncPending = false;
            EnsureSync();
        }

        private void Control_ValidStateChanged(object sender, EventArgs e)
        {
            // The page is valid only when every control is valid; the loop stops at the first
            // invalid one.
            bool isValid = true;
            foreach (IWizardControl control in WizardControls.Keys)
            {
                if (!control.IsValid)
                {
                    isValid = false;
                    break;
                }
            }

            SetValidState(isValid);
        }

        private void Control_BusyStateChanged(object sender, EventArgs e)
        {
            // The page reports busy when any control is busy.
            bool isBusy = false;
            foreach (IWizardControl control in WizardControls.Keys)
            {
                if (control.IsBusy)
                {
                    isBusy = true;
                    break;
                }
            }

            SetBusyState(isBusy);
        }

        private void Control_StateChanged(object sender, EventArgs e)
        {
            OnStateChanged(e);
        }

        private void EnsureFieldsCreated()
        {
            if (fieldsCreated)
            {
                return;
            }
            fieldsCreated = true;
            CreateFields();
        }

        private void MergeDictionary(IPropertyDataDictionary source, IPropertyDataDictionary target)
        {
            foreach (KeyValuePair<string, PropertyData> pair in source)
            {
                target[pair.Key] = pair.Value;
            }
        }

        private void CreateFields()
        {
            base.IsValid = true;
            // Fields are walked from last to first, so controls reach UI.AddControl in reverse
            // field order.
            for (int ctr = PageInfo.Fields.Count; ctr > 0; ctr--)
            {
                FieldInfo fieldInfo = PageInfo.Fields[ctr - 1];
                IWizardControl control = ControlCreator(fieldInfo);
                if (control == null)
                {
                    throw new NullReferenceException();
                }

                control.CreateChildren();

                UI.AddControl(control);
                control.ValidStateChanged += Control_ValidStateChanged;
                control.BusyStateChanged += Control_BusyStateChanged;
                control.StateChanged += Control_StateChanged;

                var syncInitiator = control as ISyncInitiator;
                if (syncInitiator != null)
                {
                    syncInitiator.SyncNeeded += Control_SyncNeeded;
                }
                // The base's current validity is combined with this control's, so one control that
                // starts invalid leaves the page invalid until a ValidStateChanged recomputes it.
                SetValidState(base.IsValid && control.IsValid);

                wizardControls.Add(control, fieldInfo);
            }
        }

        #region RemapFields
        
        /// <summary>
        /// Looks each input up by Name and stores it under PropertyName. Inputs missing from the
        /// data are skipped without an error, so a control may receive fewer keys than it declares.
        /// </summary>
        private IPropertyDataDictionary GetControlRemappedData(IPropertyDataDictionary allGatheredData, IList<ArgumentInfo> fieldInputs)
        {
            IPropertyDataDictionary toRet = new PropertyDataDictionary();

            foreach (ArgumentInfo input in fieldInputs)
            {
                PropertyData inputValue;
                bool valueExist = allGatheredData.TryGetValue(input.Name, out inputValue);
                if (valueExist)
                {
                    toRet[input.PropertyName] = inputValue;
                }
                
            }
            return toRet;
        }
        #endregion



        /// <summary>
        /// True when at least one of the field's input names appears in the given data.
        /// </summary>
        private bool IsReInitNeeded(IPropertyDataDictionary outputData, IList<ArgumentInfo> fieldInputs)
        {
            IPropertyDataDictionary remappedData = GetControlRemappedData(outputData, fieldInputs);

            return remappedData.Count > 0;
        }
    }
}
