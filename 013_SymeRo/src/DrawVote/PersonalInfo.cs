
/*
 * Holds one student's record as strings (class, name, keypad, photo path, IDs, numbers, dormitory)
 * for data binding. Each property setter stores the new value in its backing field and then calls
 * the inherited RaisePropertyChanged with the property's name, so bound views refresh after every
 * assignment.
 */
namespace SymeRo.DrawVote
{
    /// <summary>
    /// Setters raise the change notification even when the new value equals the old one, because no
    /// comparison is made before notifying.
    /// </summary>
    class personalInfo : NotificationObject
    {
        private string _class_ID;

        public string Class_ID
        {
            get { return _class_ID; }
            // The string passed must match the property name exactly; a typo would leave bindings
            // on Class_ID without updates and would not cause a compile error.
            set { _class_ID = value;RaisePropertyChanged("Class_ID"); }
        }

        private string _student_Name;

        public string Student_Name
        {
            get { return _student_Name; }
            set 
            {
                _student_Name = value; RaisePropertyChanged("Student_Name"); 
            }
        }


        private string _keypad_ID;

        public string Keypad_ID
        {
            get { return _keypad_ID; }
            set { _keypad_ID = value; RaisePropertyChanged("Keypad_ID"); }
        }

        private string _filePath;

        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; RaisePropertyChanged("FilePath"); }
        }

        private string _student_ID;

        public string Student_ID
        {
            get { return _student_ID; }
            set { _student_ID = value; RaisePropertyChanged("Student_ID"); }
        }

        private string _studentNum;

        public string StudentNum
        {
            get { return _studentNum; }
            set { _studentNum = value; RaisePropertyChanged("StudentNum"); }
        }

        private string _studentSale;

        public string StudentSale
        {
            get { return _studentSale; }
            set { _studentSale = value; RaisePropertyChanged("StudentSale"); }
        }

        private string _className;

        public string ClassName
        {
            get { return _className; }
            set { _className = value; RaisePropertyChanged("ClassName"); }
        }

        private string _classNum;

        public string ClassNum
        {
            get { return _classNum; }
            set { _classNum = value; RaisePropertyChanged("ClassNum"); }
        }

        private string _dormitoryName;

        public string DormitoryName
        {
            get { return _dormitoryName; }
            // The field is written before notifying, so any handler that reads DormitoryName
            // during the notification sees the new value.
            set { _dormitoryName = value;RaisePropertyChanged("DormitoryName"); }
        }

        private string _dormitoryNum;

        public string DormitoryNum
        {
            get { return _dormitoryNum; }
            set { _dormitoryNum = value;RaisePropertyChanged("DormitoryNum"); }
        }
    }
}
