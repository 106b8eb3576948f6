/*
 * Two dashboard click handlers build one card per course from userData.Course_List.course_list.
 * Each shows loadingWorker, stops pdfDelayLoadTimer and sets the pdfdownload flag. It then wraps a
 * Subject control in a Grid styled "Grid_Border" for each course, hides the loader and swaps
 * backIcon for backButton. The PDF variant fills CoursesWrap and sets pdftype, while the course
 * variant fills cardWrapPanel. Any exception hides the loader and shows the full exception text in
 * a message box.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using MelleTia.Modals;
using MelleTia.Controls;

namespace MelleTia
{
    public partial class Dashboard : Window
    {
        private async void MySubject_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                loadingWorker.Show();
                pdfDelayLoadTimer.Stop();
                // The flag is true here and false in MyCourse_Click.
                pdfdownload = true;
                CoursesWrap.IsHitTestVisible = true;
                CourseScroll.Visibility = Visibility.Visible;
                CoursesWrap.Visibility = Visibility.Visible;
                LoadingBar.Visibility = Visibility.Collapsed;
                statusText2.Visibility = Visibility.Collapsed;
                PdfLoadingLabel.Visibility = Visibility.Collapsed;

                List<CourseList> courseList = userData.Course_List.course_list;
                foreach (CourseList course_li in courseList)
                {
                    Grid grid = new Grid { Style = FindResource("Grid_Border") as Style };
                    // Only an exactly empty is_expire counts as active. A null value does not
                    // equal "", so it falls to the else branch and routes the card to
                    // EXpireCourse_Click.
                    if (course_li.is_expire == "")
                    {
                        grid.MouseDown += PDFSubject_Click;
                    }
                    else
                    {
                        grid.MouseDown += EXpireCourse_Click;
                    }
                    // Thickness is a struct, so the margin is copied, edited and assigned back.
                    // For example, Left 30, Top 20 and Right 0 are set, and Bottom keeps the
                    // grid's existing value.
                    Thickness thickness = grid.Margin;
                    thickness.Left = 30;
                    thickness.Right = 0;
                    thickness.Top = 20;
                    grid.Margin = thickness;
                    grid.Width = 175;

                    if (course_li.cover_image == "")
                    {
                        grid.Children.Add(new Subject("", course_li.title, course_li, false));
                    }
                    else
                    {
                        grid.Children.Add(new Subject(course_li.cover_image, course_li.title, course_li, false));
                    }
                    CoursesWrap.Children.Add(grid);
                }
                loadingWorker.Hide();
                backButton.Visibility = Visibility.Visible;
                backIcon.Visibility = Visibility.Collapsed;
                // This runs only after every card is added, so a failure partway through leaves
                // pdftype unchanged.
                pdftype = MyDownloads.Name_Of_Databse;
            }
            catch (Exception ex)
            {
                // The loader is also hidden here, so it does not stay on screen when building a
                // card throws.
                loadingWorker.Hide();
                MessageBox.Show(ex.ToString(), "Error");
            }
        }
        private async void MyCourse_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                loadingWorker.Show();
                pdfDelayLoadTimer.Stop();
                pdfdownload = false;
                PdfLoadingLabel.Visibility = Visibility.Collapsed;
                List<CourseList> courseList = userData.Course_List.course_list;
                // Unlike the PDF path, this one hides emptyStateLabel and leaves the visibility
                // and hit testing of CourseScroll and CoursesWrap unchanged.
                emptyStateLabel.Visibility = Visibility.Collapsed;
                LoadingBar.Visibility = Visibility.Collapsed;
                statusText2.Visibility = Visibility.Collapsed;
                PdfLoadingLabel.Visibility = Visibility.Collapsed;

                foreach (CourseList course_li in courseList)
                {
                    Grid Subjectgrid = new Grid { Style = FindResource("Grid_Border") as Style };
                    if (course_li.is_expire == "")
                    {
                        Subjectgrid.MouseDown += Subject_Click;
                    }
                    else
                    {
                        Subjectgrid.MouseDown += EXpireCourse_Click;
                    }
                    bool visibility = true;
                    Thickness Subjectthickness = Subjectgrid.Margin;
                    Subjectthickness.Left = 30;
                    Subjectthickness.Right = 0;
                    Subjectthickness.Top = 20;
                    Subjectgrid.Margin = Subjectthickness;
                    Subjectgrid.Width = 175;

                    string is_live = course_li.is_live;
                    // For "inner_first" courses, the literal "inner_first" is passed to Subject in
                    // place of cover_image.
                    if (is_live == "inner_first")
                    {
                        visibility = true;
                        Subjectgrid.Children.Add(new Subject("inner_first", course_li.title, course_li, visibility));
                    }
                    else
                    {
                        Subjectgrid.Children.Add(new Subject(course_li.cover_image, course_li.title, course_li, visibility));
                    }

                    // Course cards go into cardWrapPanel, not the CoursesWrap used by
                    // MySubject_Click.
                    cardWrapPanel.Children.Add(Subjectgrid);
                }
                loadingWorker.Hide();
                backButton.Visibility = Visibility.Visible;
                backIcon.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                loadingWorker.Hide();
                MessageBox.Show(ex.ToString(), "Error");
            }
        }
    }
}
