/*
 * Static store for the three point values, each starting at 2. Player reads them on enable and
 * writes them back on disable.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public static  class PlayerProperty
{   
    public static int bravePoint=2;
    public static int blessPoint=2;
    public static int soberPoint=2;
        
}
