/*
 * Pairs a display label with a PortSettings value, so that two port types compare equal and hash
 * alike whenever their settings match, whatever their labels.
 */
using Caltabex.Tray;

namespace Caltabex.CardInfo
{
    public class PortType
    {
        
        public PortType(string label, PortSettings portSettings)
        {
            this.Label = label;
            this.PortSettings = portSettings;
        }
        
        public string Label { get; set; }
        
        public PortSettings PortSettings { get; set; }

        /// <summary>
        /// Equality depends on PortSettings alone, compared with ==. Label is ignored.
        /// </summary>
        public override bool Equals(object obj)
        {

            if (obj == null)
            {
                return false;
            }
            // Both sides are typed as object here, so this is a reference check that returns early
            // for the same instance.
            if (obj == this)
            {
                return true;
            }

            PortType p = obj as PortType;
            if (p == null)
            {
                return false;
            }

           return (this.PortSettings == p.PortSettings);            
        }

        public override int GetHashCode()
        {
            // A null PortSettings hashes to 0, so two instances with null settings share one hash,
            // as Equals requires.
            return PortSettings == null ? 0 : PortSettings.GetHashCode();
        }
    }
}
