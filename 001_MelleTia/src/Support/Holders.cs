using System.Collections.Generic;
using MelleTia.Modals;
using RestSharp;

namespace Support
{
    // Defaults of the reply models. Each read gives a new list, so no two replies share one.
    internal static class BookmarkDataListHolder
    {
        internal static List<BookmarkData> Bookmarks => new List<BookmarkData>();
    }

    internal static class ObjectListHolder
    {
        internal static List<object> ObjectItems => new List<object>();
    }

    internal static class VodDownloadInfoHolder
    {
        internal static List<VODFileDownloadInfo> VodFileDownloads => new List<VODFileDownloadInfo>();
    }

    internal static class LayerOneListHolder
    {
        internal static List<LayerOne> LayerOnes => new List<LayerOne>();
    }

    internal static class LayerThreeListHolder
    {
        internal static List<LayerThree> LayerThrees => new List<LayerThree>();
    }

    internal static class SharedStateHolder
    {
        internal static object SharedState => null;
    }

    // The values that a finished request machine leaves in its working fields: none.
    internal static class TextHolder
    {
        internal static string Label => null;
    }

    internal static class RestClientHolder
    {
        internal static RestClient ApiClient => null;
    }

    internal static class RestRequestHolder
    {
        internal static RestRequest ApiRequest => null;
    }

    internal static class RestResponseHolder
    {
        internal static IRestResponse RestResponse => null;
    }
}
