/*
 * Holds the transport, message format, encoding and culture for the server. Encoding defaults to
 * UTF-8 and culture to the current culture at construction.
 */
using ZalraNia.Infrastructure;
using System.Text;

namespace ZalraNia.Contract
{
    public class GeneralSettings
    {
        public TransportType Transport { get; set; }

        public MessageFormat MesageFormat { get; set; }

        public Encoding MessageEncoding { get; set; } = System.Text.Encoding.UTF8;

        public System.Globalization.CultureInfo Culture { get; internal set; } = System.Globalization.CultureInfo.CurrentCulture;

        public string SQLPLUS_STARTPATH { get; internal set; }

        /// <summary>
        /// Copies four values. SQLPLUS_STARTPATH is not copied and keeps its own value.
        /// </summary>
        internal void UpdateSettings(GeneralSettings settings)
        {
            Transport = settings.Transport;
            MesageFormat = settings.MesageFormat;
            MessageEncoding = settings.MessageEncoding;
            Culture = settings.Culture;
        }
    }
}
