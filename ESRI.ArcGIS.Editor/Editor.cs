/*
 * Declares editor enumerations covering versions, edit state, an editor error, sketch operations
 * and constraints, snap tolerance units, Z capture and turn direction. Each carries a fixed Guid
 * for COM interop and explicit integer values, with no logic or shared state.
 */
namespace ESRI.ArcGIS.Editor {
    using System;
    using System.Runtime.InteropServices;


    /// <summary>
    /// Renumbering members or changing the Guid alters the values and identity seen across interop.
    /// </summary>
    [Guid("121A14E2-96B0-11D2-8526-0000F875B9C6")]
    public enum esriVersion {
        esriReconcileVersion = 0,
        esriPreReconcileVersion = 1,
        esriStartEditingVersion = 2,
        esriCommonAncestorVersion = 3,
        esriCurrentVersion = 4,
    }

    
    /// <summary>
    /// Zero is esriStateNotEditing, so a default-initialized field of this type reads as not
    /// editing.
    /// </summary>
    [Guid("929C8DC0-A0E0-11D2-8526-0000F875B9C6")]
    public enum esriEditState {
        esriStateNotEditing = 0,
        esriStateEditing = 1,
        esriStateEditingUnfocused = 2,
    }

    
    [Guid("C3D6F36C-8303-4F08-BFB0-2C0F4470BDCF")]
    public enum esriEditorError {
        /// <summary>
        /// A negative constant fits because the underlying type is the default int.
        /// </summary>
        E_EDITOR_CANTEDITAIWORKSPACE = -2147220990,
    }

    
    [Guid("2306FA3E-2D40-4EBC-BBF5-F11FDA619601")]
    public enum esriSketchOperationType {
        esriSketchOperationGeneral = 0,
        esriSketchOperationVertexAdded = 1,
        esriSketchOperationVertexDeleted = 2,
        esriSketchOperationVertexMoved = 3,
    }

    
    [Guid("AF74B360-4344-11D2-84D7-0000F875B9C6")]
    public enum esriSketchConstraint {
        esriConstraintNone = 0,
        esriConstraintAngle = 1,
        esriConstraintDistance = 2,
    }

    
    [Guid("F2EDD530-E2D5-11D2-9F28-00C04F6BC979")]
    public enum esriSnapToleranceUnits {
        esriSnapTolerancePixels = 0,
        esriSnapToleranceMapUnits = 1,
    }

    [Guid("2BF4BDEB-8E6E-41CE-B3A5-C4C776151964")]
    public enum esriZCaptureType
    {
        /// <summary>
        /// As zero, esriCaptureCurrentZ is what an unassigned field holds.
        /// </summary>
        esriCaptureCurrentZ = 0,
        esriCaptureInterpolateZ = 1,
        esriCaptureSurfaceZ = 2,
    }
    [Guid("013B274C-ABFC-4C07-8470-2DAEFDC9BB72")]
    public enum esriTurnDirection {

            esriTDLeft = 0,

            esriTDRight = 1,
    }
}
