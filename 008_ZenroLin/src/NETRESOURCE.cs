/*
 * Mirrors the Win32 NETRESOURCE structure: scope, resource type, display type and usage as
 * uint-backed enums, then local name, remote name, comment and provider strings.
 */
using System;

struct NETRESOURCE
{
    public Scope dwScope;
    public Type dwType;
    public DisplayType dwDisplayType;
    public Usage dwUsage;
    public string lpLocalName;
    public string lpRemoteName;
    public string lpComment;
    public string lpProvider;

    public enum DisplayType : uint
        {
        RESOURCEDISPLAYTYPE_GENERIC     = 0x0000000U,
        RESOURCEDISPLAYTYPE_DOMAIN      = 0x0000001U,
        RESOURCEDISPLAYTYPE_SERVER      = 0x0000002U,
        RESOURCEDISPLAYTYPE_SHARE       = 0x0000003U,
        }

   
    /// <summary>
    /// Scope has no zero member, so a default NETRESOURCE holds dwScope 0, which matches none of
    /// these names.
    /// </summary>
    public enum Scope : uint
        {
        RESOURCE_CONNECTED      = 0x0000001U,
        RESOURCE_GLOBALNET      = 0x0000002U,
        RESOURCE_REMEMBERED     = 0x0000003U,
        }

   

    /// <summary>
    /// RESOURCETYPE_ANY is 0, the value a default struct holds in dwType.
    /// </summary>
    public enum Type : uint 
        {
        RESOURCETYPE_ANY        = 0x0000000U,
        RESOURCETYPE_DISK       = 0x0000001U,
        RESOURCETYPE_PRINT      = 0x0000002U,
        }

   

    public enum Usage : uint
        {
        RESOURCEUSAGE_CONNECTABLE   = 0x00000001U,
        RESOURCEUSAGE_CONTAINER     = 0x00000002U,
        }
        }
