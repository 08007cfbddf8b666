/*
 * Pairs a uint synid with an untyped object payload that readers must cast back.
 */
using ZalviTix;

namespace ZalviTix
{
    class PackObj
    {
        public uint synid;
        public object obj;
    }
}
