/*
 * Propagates changes between the registered physical parameters of one coupler. Parameters go into
 * a flat list through AddParameter. Callers then report changes through the Notify overloads,
 * which select dependent parameters by PhysicalType. A Vcc change recomputes the VolVoh, VohPu and
 * VilVih values expressed as a percentage of Vcc and stores the new Vcc as their percent
 * reference. A MeasurementMode change enables or disables the PullUpResistor parameters linked to
 * PinC7. A parameter must be registered before the Notify call that should reach it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;


namespace DALDETIA.Config.ConfigObject
{
    public class CDependencyManager
    {   
        public delegate void OnIntValueChanged(int value);
        public event OnIntValueChanged OnVccChanged;
        public delegate void OnListIntValueChanged(List<int> value);
        public event OnListIntValueChanged OnVolVohChanged;
        public event OnListIntValueChanged OnVilVihChanged;
        public event OnIntValueChanged OnPullUpVoltageChanged;

        /// <summary>
        /// Keeps registration order and allows duplicates; lookups scan it linearly.
        /// </summary>
        private List<IPhysicalParameter> m_parameters = new List<IPhysicalParameter>();
        private ICoupler m_coupler = null;

        public CDependencyManager(ICoupler coupler)
        {
            m_coupler = coupler;
        }

        public void AddParameter(IPhysicalParameter param)
        {
            m_parameters.Add(param);
        }


        /// <summary>
        /// Returns every registered match in registration order, or an empty list when none
        /// matches.
        /// </summary>
        private List<IPhysicalParameter> GetParameters(EPhysicalParameter parameter)
        {
            List<IPhysicalParameter> lstParam = new List<IPhysicalParameter>();
            foreach (IPhysicalParameter param in m_parameters)
            {
                if (param.PhysicalType == parameter)
                {
                    lstParam.Add(param);
                }
            }
            return lstParam;
        }

        /// <summary>
        /// Returns the first registered match, or null when none matches.
        /// </summary>
        private IPhysicalParameter GetParameter(EPhysicalParameter parameter)
        {
            foreach (IPhysicalParameter param in m_parameters)
            {
                if (param.PhysicalType == parameter)
                {
                    return param;
                }
            }
            return null;
        }

        /// <summary>
        /// The three updates run in this order for each Vcc change. An exception that escapes
        /// UpdatePullUpVoltageFromVcc stops UpdateVilVihFromVcc from running.
        /// </summary>
        public void Notify(EPhysicalParameter parameter, string label, int previousValue, int value)
        {
            switch (parameter)
            { 
                case EPhysicalParameter.Vcc:
                    UpdateVolVohFromVcc(previousValue, value);
                    UpdatePullUpVoltageFromVcc(previousValue, value);
                    UpdateVilVihFromVcc(previousValue, value);
                    break;
            }
        }

        /// <summary>
        /// Only MeasurementMode is handled; any other type is ignored.
        /// </summary>
        public void Notify(EPhysicalParameter parameter, int value)
        {
            switch (parameter)
            {
                case EPhysicalParameter.MeasurementMode:
                    UpdatePullUpResistorFromMeasurementMode(value);
                    break;
            }
        }

        /// <summary>
        /// A unit change triggers no dependent update.
        /// </summary>
        public void Notify(EPhysicalParameter parameter, string label, IPhysicalUnit previousUnit, IPhysicalUnit unit)
        {

        }


        /// <summary>
        /// Each VolVoh parameter needs at least two entries in ParameterValues. A PercentOfVcc
        /// entry keeps its percentage and gets a new ActualValue. A MilliVolt entry keeps its
        /// millivolts and has the same ActualValue assigned back, so its setter runs again. An
        /// entry in any other unit only gets the new reference. Example: Vcc 3300 with entry 0 at
        /// 70 percent gives (3300 * 70) / 100 = 2310; integer division truncates, so 33 percent of
        /// 3300 gives 1089.
        /// </summary>
        private void UpdateVolVohFromVcc(int previousVccValue, int vccValue)
        {
            List<IPhysicalParameter> lstParam = GetParameters(EPhysicalParameter.VolVoh);
            if (lstParam.Count > 0)
            {
                foreach (IPhysicalParameter param in lstParam)
                {
                    if (param.ParameterValues[0].Unit.ActiveUnit == EVoltageUnit.PercentOfVcc.ToString())
                    {
                        try
                        {
                            int vcc;
                            try
                            {
                                // UpdateValue is cleared during the write and restored in finally,
                                // so it is true again even if PercentValue or the setter throws.
                                // The empty catch swallows that exception and leaves the old
                                // ActualValue.
                                param.ParameterValues[0].UpdateValue = false;
                                vcc = param.ParameterValues[0].PercentValue;
                                param.ParameterValues[0].ActualValue = (vccValue * vcc) / 100;
                            }
                            catch
                            {

                            }

                        }
                        finally
                        {
                            param.ParameterValues[0].UpdateValue = true;
                        }
                    }
                    else
                        if (param.ParameterValues[0].Unit.ActiveUnit == EVoltageUnit.MilliVolt.ToString())
                        {
                            try
                            {
                                try
                                {
                                    param.ParameterValues[0].UpdateValue = false;
                                    // Assigns the same value back while UpdateValue is false.
                                    param.ParameterValues[0].ActualValue = param.ParameterValues[0].ActualValue;
                                }
                                catch
                                {

                                }
                            }
                            finally
                            {
                                param.ParameterValues[0].UpdateValue = true;
                            }
                        }


                    // Assigned after the ActualValue write, so during that write
                    // ReferenceValueForPercent still holds the previous Vcc.
                    param.ParameterValues[0].ReferenceValueForPercent = vccValue;


                    // Entry 1 is recomputed without toggling UpdateValue; a failure while reading
                    // PercentValue or setting ActualValue is swallowed.
                    if (param.ParameterValues[1].Unit.ActiveUnit == EVoltageUnit.PercentOfVcc.ToString())
                    {
                        try
                        {
                            int vcc2 = param.ParameterValues[1].PercentValue;
                            param.ParameterValues[1].ActualValue = (vccValue * vcc2) / 100;
                        }
                        catch
                        { 

                        }
                    }
                    else
                        if (param.ParameterValues[1].Unit.ActiveUnit == EVoltageUnit.MilliVolt.ToString())
                        {
                            // ForceUpdateValue is raised only for this self-assignment and lowered
                            // right after it. If the setter throws, the exception leaves Notify
                            // with the flag still true.
                            param.ParameterValues[1].ForceUpdateValue = true;
                            param.ParameterValues[1].ActualValue = param.ParameterValues[1].ActualValue;
                            param.ParameterValues[1].ForceUpdateValue = false;
                        }

                    param.ParameterValues[1].ReferenceValueForPercent = vccValue;
                    
                }

            }
        }

        /// <summary>
        /// Applies the same steps as UpdateVolVohFromVcc to VilVih parameters, with value as the
        /// new Vcc. Entries in any other unit only get the new reference.
        /// </summary>
        private void UpdateVilVihFromVcc(int previousValue, int value)
        {
            List<IPhysicalParameter> lstParam = GetParameters(EPhysicalParameter.VilVih);
            if (lstParam.Count > 0)
            {
                foreach (IPhysicalParameter param in lstParam)
                {
                    if (param.ParameterValues[0].Unit.ActiveUnit == EVoltageUnit.PercentOfVcc.ToString())
                    {
                        try
                        {
                            int vcc;
                            try
                            {
                                param.ParameterValues[0].UpdateValue = false;
                                vcc = param.ParameterValues[0].PercentValue;
                                param.ParameterValues[0].ActualValue = (value * vcc) / 100;
                            }
                            catch
                            {

                            }

                        }
                        finally
                        {
                            param.ParameterValues[0].UpdateValue = true;
                        }
                    }
                    else
                        if (param.ParameterValues[0].Unit.ActiveUnit == EVoltageUnit.MilliVolt.ToString())
                        {
                            try
                            {
                                try
                                {
                                    param.ParameterValues[0].UpdateValue = false;
                                    param.ParameterValues[0].ActualValue = param.ParameterValues[0].ActualValue;
                                }
                                catch
                                {

                                }
                            }
                            finally
                            {
                                param.ParameterValues[0].UpdateValue = true;
                            }
                        }


                    param.ParameterValues[0].ReferenceValueForPercent = value;


                    if (param.ParameterValues[1].Unit.ActiveUnit == EVoltageUnit.PercentOfVcc.ToString())
                    {
                        try
                        {
                            int vcc2 = param.ParameterValues[1].PercentValue;
                            param.ParameterValues[1].ActualValue = (value * vcc2) / 100;
                        }
                        catch
                        {

                        }
                    }
                    else
                        if (param.ParameterValues[1].Unit.ActiveUnit == EVoltageUnit.MilliVolt.ToString())
                        {
                            param.ParameterValues[1].ForceUpdateValue = true;
                            param.ParameterValues[1].ActualValue = param.ParameterValues[1].ActualValue;
                            param.ParameterValues[1].ForceUpdateValue = false;
                        }

                    param.ParameterValues[1].ReferenceValueForPercent = value;
                    
                }
            }
        }

        /// <summary>
        /// VohPu uses only entry 0. Only a PercentOfVcc entry is recomputed; for example, 50
        /// percent of 5000 gives 2500. A millivolt entry keeps its ActualValue and only gets the
        /// new reference.
        /// </summary>
        private void UpdatePullUpVoltageFromVcc(int previousVccValue, int vccValue)
        {
            List<IPhysicalParameter> lstParam = GetParameters(EPhysicalParameter.VohPu);
            if (lstParam.Count > 0)
            {
                foreach (IPhysicalParameter param in lstParam)
                {
                    if (param.ParameterValues[0].Unit.ActiveUnit == EVoltageUnit.PercentOfVcc.ToString())
                    {
                        try
                        {
                            // There is no catch here, so an exception from PercentValue or
                            // ActualValue propagates out of Notify after the finally sets
                            // UpdateValue to true.
                            int vcc = param.ParameterValues[0].PercentValue;
                            param.ParameterValues[0].ActualValue = (vccValue * vcc) / 100;
                        }
                        finally
                        {
                            param.ParameterValues[0].UpdateValue = true;
                        }
                    }

                    param.ParameterValues[0].ReferenceValueForPercent = vccValue;
                }
            }
        }

        /// <summary>
        /// Only parameters linked to PinC7 change. A value of 1 enables them, and any other value,
        /// such as 0 or 2, disables them. PullUpResistor parameters that are not linked to PinC7
        /// keep their Enabled state.
        /// </summary>
        private void UpdatePullUpResistorFromMeasurementMode(int value)
        {
            List<IPhysicalParameter> lstParam = GetParameters(EPhysicalParameter.PullUpResistor);
            foreach (IPhysicalParameter param in lstParam)
            {
                if (param.LinkedInterfaces.Contains(EConfigInterface.PinC7))
                {
                    if (value == 1)
                    {
                        param.Enabled = true;
                    }
                    else
                    {
                        param.Enabled = false;
                    }

                }
            }
        }


    }
}
