/*
 * Holds a message id and an untyped payload object, with no behaviour.
 */
using System;

namespace ZalviTix
{
    class PackageObject
    {
        public int msgid;
        public Object obj;
    }
}
