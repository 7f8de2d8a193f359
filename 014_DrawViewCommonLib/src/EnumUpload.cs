namespace DrawView_CommonLib
{
    /// <summary>
    /// 上传类型
    /// </summary>
    public enum EnumUpload
    {
        /// <summary>
        /// 上传文件
        /// </summary>
        UploadFile = 0,

        /// <summary>
        /// 上传图片
        /// </summary>
        UploadPicture,

        /// <summary>
        /// 下载文件
        /// </summary>
        DownLoadFile,

        /// <summary>
        /// 更新文件
        /// </summary>
        UpdateFile,


        /// <summary>
        /// 新的文件上传
        /// </summary>
        UploadFileNew,

        media,
        Courseware,
        image,
        flash,
        Upload,
        MainFile,
        ClickUpload
    }
}
