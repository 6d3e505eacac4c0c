// Stands in for the native resource manager's types (ResourceManagement namespace), used through pointers.
namespace ResourceManagement
{
    public enum RMStatus { Success, Failure, NotSupported }
    public enum CompareResult { Unknown }
    public enum ResourceType { }
    public enum MetaDataType { }
    public interface IMetaDataHandler { }
    public unsafe struct FileSchemeHandler { }
    public unsafe struct GenericResourceService { }
    public unsafe struct IMapResource { }
    public unsafe struct IMapResourceService { }
    public unsafe struct IRMFactory { }
    public unsafe struct IResourceManagerEventListener { }
    public unsafe struct IUriSchemeHandler { }
    public unsafe struct MapResource { }
    public unsafe struct MetaData { }
    public unsafe struct RMObject { }
    public unsafe struct ResourceManager { }
    public unsafe struct ResourceManagerImp { }
    public unsafe struct ResourceResolver { }
    public unsafe struct ResourceCollection
    {
        public unsafe struct ResourceEnumerator { }
    }
    public unsafe struct IResourceCollection { }
    public unsafe struct CountedObject { }
    public unsafe struct IResourceEnumerator { }
    public unsafe struct MetaDataCollection
    {
        public unsafe struct ResourceEnumerator { }
    }
    public unsafe struct mt { }
    public unsafe struct mu
    {
        public unsafe struct ResourceEnumerator { }
    }
    public unsafe struct my { }
    public unsafe struct ResourceEnumeratorPtr { }
    public unsafe struct CountedObjectPtr { }
    public unsafe struct no { }
}
