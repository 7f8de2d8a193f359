/*
 * Lists the categories of API request as an enumeration numbered by position from Upload = 0, so
 * Picture is 1 and oauth2 is 2.
 */
namespace DrawView_CommonLib
{
    /// <summary>
    /// API请求类型
    /// </summary>
    public enum EnumApiType
    {
        Upload = 0,
        Picture,
        oauth2,
        teacher,
        Courseware,
        Grade,
        Subject,
        Otheritem,
        Resources,
        Collection,
        Storagespace,
        DatRunlog,
        DatDeviceinfo,
        ZALDARIOCloudClassroom,
        Path,
        PartOneA,
        CommonResource,
        Post,
        PartnerCenter,
        UserMethod,
        GetCourseware,
        API,
        Token,
        Teaching,
        Server,
        ResourceType,
        PartnerCenterPHP,
        PartTwo,
        /// <summary>
        /// POST and Post are different members with different values, as are Get and GET in
        /// EnumApiMethod.
        /// </summary>
        POST,
        Item,
        GenerateImgCode,
        Builder,
        ZALDARIOCloudSpace,
        TeachingDrawViewData,
        Platform,
        NoParameter,
        GetTeacherInfo,
        Get,
        Current,
        BookIndex,
        BasicMethod,
        ApiLink,
        統計webindex
    }
}
