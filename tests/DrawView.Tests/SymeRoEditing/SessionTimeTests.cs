using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Xunit;

namespace DrawView.Tests.SymeRoEditing
{
    /// <summary>
    /// The lesson minutes that DrawView.TimeMilliseconds adds to the statistics record, as the
    /// menu commands call it when a preparation or teaching session ends.
    /// </summary>
    public class SessionTimeTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SessionOfNinetyMinutes_IsRecordedAsNinetyMinutes(bool preparing)
        {
            Session session = MonoWpfDomain.Open<Session>();
            Assert.Equal(new[] { 90 }, session.MinutesOf(preparing, TimeSpan.FromMinutes(90)));
        }

        private class Session : MonoWpfDomain
        {
            public int[] MinutesOf(bool preparing, TimeSpan length)
            {
                // The constructor makes a WPF brush, which Mono has not; the method uses only the
                // times and lists set here.
                SymeRo.DrawView view = (SymeRo.DrawView)FormatterServices.GetUninitializedObject(typeof(SymeRo.DrawView));
                DateTime start = new DateTime(2026, 3, 2, 8, 0, 0);
                view.m_StartPrepareLessons = start;
                view.m_EndPrepareLessons = start + length;
                view.m_StartTeachingLessons = start;
                view.m_EndTeachingLessons = start + length;
                view.PrepareLessons = new List<int>();
                view.TeachingLessons = new List<int>();

                view.TimeMilliseconds(preparing);

                return (preparing ? view.PrepareLessons : view.TeachingLessons).ToArray();
            }
        }
    }
}
