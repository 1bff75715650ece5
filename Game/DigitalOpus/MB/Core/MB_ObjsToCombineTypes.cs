namespace DigitalOpus.MB.Core
{
    /// <summary>
    /// Defines what types of objects that can be combined together.
    /// 
    /// Mesh objects have an owner. The owner determines a lot about what can be combined.
    /// </summary>
    public enum MB_ObjsToCombineTypes
    {
        /// <summary>
        /// Use this to combine just prefabs.
        /// </summary>
        prefabOnly,
        /// <summary>
        /// use this to combine just scene objects.
        /// </summary>
        sceneObjOnly,
        /// <summary>
        /// Any objects can be combined. Some meshes are scene objects and some meshes are in prefabs so
        /// this allows both types to be combined.
        /// </summary>
        dontCare 
    }
}
