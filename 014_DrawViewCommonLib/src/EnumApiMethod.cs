/*
 * Names the remote API operations as one enumeration, with one member per operation. Only the
 * first two members carry explicit values and the rest are numbered by position. Adding, removing
 * or reordering a member therefore changes the integer of every member after it. Code that stores
 * or sends these integers would see the shift, while code that uses the member names would not.
 */
namespace DrawView_CommonLib
{
    public enum EnumApiMethod
    {
        /// <summary>
        /// These are the only explicit values. Each later member is the previous one plus one, so
        /// VerificationImg is 2, RegisterSendSMS is 3 and Register, after the blank line, is 4.
        /// </summary>
        token = 0,
        signout = 1,
        VerificationImg,
        RegisterSendSMS,

        Register,

        RegisterPassword,

        LoginSendSMS,

        SMSLogin,

        RetrievePasswordSendSMS,

        RetrievePassword,

        ResetPassword,

        GetTeacher,
        Schoolicode,


        UpdateTeacher,

        GetStorageState,

        AddCoursewareGroup,

        UpdateCoursewareGroup,

        AddCourseware,

        UpdateCourseware,

        GetCoursewareList,

        GetCoursewareSearchList,

        GetCoursewareGroupList,

        DeleteCourseware,

        MoveCourseware,

        CopyCourseware,

        SendSMS,

        UploadFile,

        UploadPicture,

        GetFileMD5Hash,

        GetAllGrade,

        GetAllSubject,

        GetAllPress,
        GetAllMaterialType,

        GetAllCourseware,

        GetAllMaterial,

        GetAllBook,

        Click,

        GetResources,

        AddCollection,

        GetAllCollection,
        EquipmentRun,
        AddSoftware,
        SchoolList,
        CancelCollection,
        SchoolApply,
        SchoolProgress,

        //获取课件类型
        GetAllCoursewareType,

        //获取教材类型
        GetAllBookType,

        //微软登陆地址
        GetMicrosoftLoginUri,

        //微软登陆信息
        GetMicrosoftLoginInfo,

        // SymeRo 的接口方法
        Login,
        Login_Role,
        TokenValid,
        MainFile,
        UpdateFile,
        GroupAdd,
        GroupUpdate,
        GroupDeleteList,
        GroupIndex,
        GroupSearch,
        GroupMove,
        GroupCopy,
        onlineResources,
        NumberOfTextBook,
        MaterialResources,
        GetApplication,
        /// <summary>
        /// The digits in these names do not set their values, which come from their position like
        /// every other member.
        /// </summary>
        mtd_30010,
        mtd_30004,
        mtd_30003,
        TextBookConditions,
        SubjectConditions,
        SearchDetailed,
        Schools,
        Registered,
        RegisterOrNot,
        LookSource,
        GetUserCoursewareResources,
        GetResourceCourseware,
        GetPicVideo,
        GetOption,
        GetDeviceGroup,
        GetCollectionCoursewareCollectionInfo,
        GetCloudSpace,
        GetBook,
        /// <summary>
        /// GET and Get are separate members because C# identifiers are case-sensitive. They get
        /// consecutive values, and converting by name without regard to case cannot tell them
        /// apart.
        /// </summary>
        GET,
        Get,
        DelCourseware,
        CreateCoursewareGroup,
        Courses,
        Authentication,
        ApplySchool,
        Api_UnCollection,
        Api_Excellent,
        AccountActivation,
        detailInfo,
        coursewareOne,
        UpDateFile_Courseware,
        TeachingDrawViewData,
        SaveCourseware,
        ResourceType,
        PutLog,
        GetWrokSurface,
        GetUserInfo,
        GetTeacherInfo,
        GetSpaceSize,
        GetSelfInfo,
        GetCoursewareModel,
        GetCoursewareGroup,
        GetCoursewareByGroup,
        GetCourseware,
        GetCollectionCourseware,
        CoursewareSave,
        CoursewareDownloadCount,
        BookIndex,
        BatchMoveCourseware,
        BatchCopyCourseware,
        Api_Micrsoft365_login_callback,
        /// <summary>
        /// C# allows non-ASCII letters in identifiers, and ToString() returns exactly these
        /// characters.
        /// </summary>
        統計webindex,
        資源類型


    }
}
