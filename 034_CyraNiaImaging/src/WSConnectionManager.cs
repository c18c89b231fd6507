/*
 * Holds two untyped references, a data receiver and a data processor, which callers set and read.
 * Nothing here uses or checks them.
 */
namespace CyraNia.Imaging
{
    public class WSConnectionManager
    {
        private object m_DataReceiver;
        private object m_DataProcessor;
        public object DataReceiver
        {
            get { return m_DataReceiver; }
            set { m_DataReceiver = value; }
        }

        public object DataProcessor
        {
            get { return m_DataProcessor; }
            set { m_DataProcessor = value; }
        }
    }
}
