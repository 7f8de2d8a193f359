namespace SymeRo
{
    /// <summary>
    /// The signed-in teacher as the server's user-info reply gives it, kept in DrawView.user and
    /// written to Data.json / UserInfo.json. HeadAddress is the portrait's local copy.
    /// </summary>
    public class UsesInfo
    {
        /// <summary>
        /// Every field is a string, times and ids included, so values pass through unparsed exactly
        /// as the server sends them; a field missing from the reply stays null.
        /// </summary>
        public string AuditState { get; set; }
        public string AuditTime { get; set; }
        public string AuditUser { get; set; }
        public string Birthdate { get; set; }
        public string CreateTime { get; set; }
        public string CreateUser { get; set; }
        public string Email { get; set; }
        public string Gender { get; set; }
        public string GradeID { get; set; }
        public string LoginTime { get; set; }
        public string ModifyTime { get; set; }
        public string ModifyUser { get; set; }
        public string Online { get; set; }
        public string Portrait { get; set; }
        /// <summary>
        /// Holds a local path; Portrait holds the server's value.
        /// </summary>
        public string HeadAddress { get; set; }
        public string Post { get; set; }
        public string QQ { get; set; }
        public string Remark { get; set; }
        public string SchoolID { get; set; }
        public string SchoolName { get; set; }
        public string SubjectID { get; set; }
        public string TeacherCode { get; set; }
        public string TeacherID { get; set; }
        public string TeacherName { get; set; }
        public string TelNo { get; set; }
        public string WeChat { get; set; }
        public string WorkState { get; set; }
    }
}
