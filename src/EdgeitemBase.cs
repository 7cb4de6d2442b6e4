/*
 * Empty serializable class with no members; ItemType holds a reference to one.
 */
using System;

namespace ZenviNo
{

    [Serializable]
    public class EdgeitemBase
    {

    }
}
