/*
 * Fills its float properties by reflection: the first letter of each tag in the planeCommonAttr
 * XML is upper-cased, and the result is looked up as a public property name. Load does not reset
 * properties whose tag is absent, so they keep zero or a value from an earlier load. Adding a
 * value needs only a new float property named after its tag.
 */
using System.Xml.Linq;

namespace Dravinix
{
    /// <summary>
    /// Base values that every plane and weapon shares, from the "planeCommonAttr" file, read as
    /// PlaneCommonAttr reads it: each root child names a value (e.g. "cannonSpeed" for
    /// CannonSpeed) and carries it in its "value" attribute.
    /// </summary>
    public class PlaneCommonAttrCfgData : TextCfgData
    {
        public override string ConfigFileName { get { return "planeCommonAttr"; } }

        public float Agility { get; private set; }
        public float AgilityAddSpeedParam { get; private set; }
        public float Armor { get; private set; }
        public float BDBGrRangeAdd { get; private set; }
        public float BackRollConsumption { get; private set; }
        public float CannonCoolingTime { get; private set; }
        public float CannonDamage { get; private set; }
        public float CannonFrequency { get; private set; }
        public float CannonOverheatThreshold { get; private set; }
        public float CannonPrecision { get; private set; }
        public float CannonRange { get; private set; }
        public float CannonSpeed { get; private set; }
        public float ClimboutConsumption { get; private set; }
        public float CritAddDis { get; private set; }
        public float CritBasicDis { get; private set; }
        public float CritMaxDis { get; private set; }
        public float CriticalStrike { get; private set; }
        public float DecoyEffectDis { get; private set; }
        public float DfmMaxTraceTime { get; private set; }
        public float DfmMissileAngleAdd { get; private set; }
        public float DfmTraceAnglePerSecond { get; private set; }
        public float EnergyRegeneration { get; private set; }
        public float GravitySpeedParam { get; private set; }
        public float HoriRollConsumption { get; private set; }
        public float M2MTriggerSqrDis { get; private set; }
        public float MaxSpeedParam { get; private set; }
        public float MinSpeedParam1 { get; private set; }
        public float MinSpeedParam2 { get; private set; }
        public float MissileBurnRate { get; private set; }
        public float MissileDamage { get; private set; }
        public float MissileDownTime { get; private set; }
        public float MissileFormulaParamX { get; private set; }
        public float MissileFormulaParamY { get; private set; }
        public float MissileLockRange { get; private set; }
        public float MissileLockSpeed { get; private set; }
        public float MissileRotateMaxTime { get; private set; }
        public float MissileRotateMinTime { get; private set; }
        public float MissileSpeed { get; private set; }
        public float MissileTraceAngle { get; private set; }
        public float PlaneSpeed { get; private set; }
        public float PvpMissileLockDisScale { get; private set; }
        public float ReducedDamage { get; private set; }
        public float ReloadMissileTime { get; private set; }

        protected override void Load(string cfgDataContent)
        {
            // XDocument.Parse throws on malformed XML. Elements are applied in document order, so
            // a repeated tag leaves its last value.
            foreach (var element in XDocument.Parse(cfgDataContent).Root.Elements())
            {
                string name = element.Name.ToString();
                // The rest of the name must match case-sensitively, so cannonspeed looks for
                // Cannonspeed and finds nothing.
                var property = GetType().GetProperty(char.ToUpperInvariant(name[0]) + name.Substring(1));
                // Tags with no matching public property are skipped without notice.
                if (property != null)
                    property.SetValue(this, float.Parse(element.Attribute("value").Value, System.Globalization.CultureInfo.InvariantCulture), null);
            }
        }
    }
}
