/*
 * Base type whose virtual Handle does nothing unless a subclass overrides it.
 */
using UnityEngine;

public class BaseLoadParam
{
    public virtual void Handle()
    {

    }
}
