/*
 * Shows one feedback question with two to five answers, each drawn as a circle icon that can be
 * hovered and clicked. The constructor sets the heading and calls AddAnswers, which picks icon
 * paths for the answer count, resets every image, then fills and shows one grid per answer and
 * widens the border. Mouse enter lights the hovered icon, and mouse leave restores the idle set
 * and re-lights the chosen answer. Mouse down records the clicked Answer and its one-based Index,
 * which stay null and -1 until a click.
 */
using MelleTia.Modals;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MelleTia.Controls
{
    /// <summary>
    /// Interaction logic for Feedback_Question.xaml
    /// </summary>
    public partial class Feedback_Question : UserControl
    {
        /// <summary>
        /// Expects Question.answer to hold two to five entries; AddAnswers reads answer[0] and
        /// answer[1] unconditionally. questionNumber defaults to -1, which drops the number from the heading.
        /// </summary>
        public Feedback_Question(Question_list Question , int questionNumber = -1)
        {
            // InitializeComponent creates the named elements such as QuestionText and the answer
            // grids, so it must run before anything below touches them.
            InitializeComponent();
            // Stored before AddAnswers, which reads Question.answer for both the icon choice and
            // the texts.
            this.Question = Question;

            // For example, questionNumber 3 gives "Question 3: ..." and -1 gives "Question : ...".
            QuestionText.Text = "Question " + ((questionNumber == -1 ) ? "" :questionNumber.ToString()) + ": " + Question.question;


            AddAnswers();


        }

        void AddAnswers()
        {

            
            // Counts above five still fill only the first five grids; the rest are ignored.
            var count = Question.answer.Count;
            // Only counts 2 to 4 pick their own icon set. A count of 5 falls to default and keeps
            // the field initializers, in which the first two active icons are the same picture.
            switch (count)

            {
                case 2:
                    // In each of cases 2 to 4, the last answer lights with the _5 picture,
                    // matching the fifth answer of a five-answer set.
                    A1_Active = @"..\Images\icons8_Circle_16px_2.png";
                    A2_Active = @"..\Images\icons8_Circle_16px_5.png";
                    A1_Image = @"..\Images\icons8_Circle_16px_.png";
                    A2_Image = @"..\Images\icons8_Circle_16px.png";
                    break;

                case 3:
                    A1_Active = @"..\Images\icons8_Circle_16px_2.png";
                    A2_Active = @"..\Images\icons8_Circle_16px_3.png";
                    A3_Active = @"..\Images\icons8_Circle_16px_5.png";
                    A1_Image = @"..\Images\icons8_Circle_16px_.png";
                    A2_Image = @"..\Images\icons8_Circle_16px.png";
                    A3_Image = @"..\Images\icons8_Circle_16px.png";
                    break;

                case 4:
                    A1_Active = @"..\Images\icons8_Circle_16px_2.png";
                    A2_Active = @"..\Images\icons8_Circle_16px_3.png";
                    A3_Active = @"..\Images\icons8_Circle_16px_4.png";
                    A4_Active = @"..\Images\icons8_Circle_16px_5.png";
                    A1_Image = @"..\Images\icons8_Circle_16px_.png";
                    A2_Image = @"..\Images\icons8_Circle_16px.png";
                    A3_Image = @"..\Images\icons8_Circle_16px.png";
                    A4_Image = @"..\Images\icons8_Circle_16px.png";
                    break;

                default:
                    break;
            }

            // Runs after the switch so the images show the idle paths just chosen. It resets all
            // five images, including those of grids that stay hidden.
            RestoreAnswers();


            

            FirstAnswerText.Text = Question.answer[0].option;
            // Answer_Mouse_Down reads this Tag back from the clicked grid's first child, so each
            // image must remain Children[0] of its grid.
            FirstAnswerImage.Tag = Question.answer[0];
            FirstAnswerGrid.Visibility = Visibility.Visible;


            SecondAnswerText.Text = Question.answer[1].option;
            SecondAnswerImage.Tag = Question.answer[1];
            SecondAnswerGrid.Visibility = Visibility.Visible;


            // Each visible answer adds 83.5 to the width, so three answers give 250.5.
            AnswerBorder.Width = 83.5 * 2;

            // The early returns leave the later grids untouched.
            if (count == 2) return;


            ThirdAnswerText.Text = Question.answer[2].option;
            ThirdAnswerImage.Tag = Question.answer[2];
            ThirdAnswerGrid.Visibility = Visibility.Visible;
            AnswerBorder.Width = 83.5 * 3;


            if (count == 3) return;


            FourthAnswerText.Text = Question.answer[3].option;
            FourthAnswerImage.Tag = Question.answer[3];
            FourthAnswerGrid.Visibility = Visibility.Visible;
            AnswerBorder.Width = 83.5 * 4;


            if (count == 4) return;


            FifthAnswerText.Text = Question.answer[4].option;
            FifthAnswerImage.Tag = Question.answer[4];
            FifthAnswerGrid.Visibility = Visibility.Visible;

            AnswerBorder.Width = 83.5 * 5;




        }



        /// <summary>
        /// Answer and Index describe the current selection. They are set only by Answer_Mouse_Down,
        /// never cleared here, and Answer_Mouse_Leave reads Answer to keep the chosen icon lit.
        /// </summary>
        public Question_list Question = null;

        public Answer Answer = null;

        public int Index = -1;

        /// <summary>
        /// The Image fields are idle icons, and the Active fields below are lit icons. AddAnswers
        /// overrides some of them for counts 2 to 4.
        /// </summary>
        string A1_Image = @"..\Images\icons8_Circle_16px_.png";
        string A2_Image = @"..\Images\icons8_Circle_16px.png";
        string A3_Image = @"..\Images\icons8_Circle_16px.png";
        string A4_Image = @"..\Images\icons8_Circle_16px.png";
        string A5_Image = @"..\Images\icons8_Circle_16px.png";

        string A1_Active = @"..\Images\icons8_Circle_16px_2.png";
        string A2_Active = @"..\Images\icons8_Circle_16px_2.png";
        string A3_Active = @"..\Images\icons8_Circle_16px_3.png";
        string A4_Active = @"..\Images\icons8_Circle_16px_4.png";
        string A5_Active = @"..\Images\icons8_Circle_16px_5.png";




        /// <summary>
        /// position is one-based and lights a single icon. Values of 5 or more light the fifth icon, and
        /// 0 or less lights none.
        /// </summary>
        void MouseOverChange(int position)
        {
            if (position > 4)
            {
                FifthAnswerImage.Source = Helper.GetImageFromResource(A5_Active);
            }
            else if (position > 3)
            {
                FourthAnswerImage.Source = Helper.GetImageFromResource(A4_Active);
            }
            else if (position > 2)
            {
                ThirdAnswerImage.Source = Helper.GetImageFromResource(A3_Active);
            }
            else if (position > 1)
            {
                SecondAnswerImage.Source = Helper.GetImageFromResource(A2_Active);
            }
            else if (position > 0) 
            {
                FirstAnswerImage.Source = Helper.GetImageFromResource(A1_Active);
            }
        }



        void RestoreAnswers()
        {
            FirstAnswerImage.Source = Helper.GetImageFromResource(A1_Image);
            SecondAnswerImage.Source = Helper.GetImageFromResource(A2_Image);
            ThirdAnswerImage.Source = Helper.GetImageFromResource(A3_Image);
            FourthAnswerImage.Source = Helper.GetImageFromResource(A4_Image);
            FifthAnswerImage.Source = Helper.GetImageFromResource(A5_Image);
        }


        private void Answer_Mouse_Leave(object sender, MouseEventArgs e)
        {
            // Clearing first means at most one icon is lit after the pointer leaves: the selected
            // one, if any.
            RestoreAnswers();

            if (Answer != null)
            {
                // IndexOf is zero-based here, unlike the one-based positions of MouseOverChange.
                // An Answer that is not in the list gives -1 and falls to default, lighting
                // nothing.
                switch (Question.answer.IndexOf(Answer))
                {
                    case 4:
                        FifthAnswerImage.Source = Helper.GetImageFromResource(A5_Active);
                        break;

                    case 3:
                        FourthAnswerImage.Source = Helper.GetImageFromResource(A4_Active);
                        break;

                    case 2:
                        ThirdAnswerImage.Source = Helper.GetImageFromResource(A3_Active);
                        break;

                    case 1:
                        SecondAnswerImage.Source = Helper.GetImageFromResource(A2_Active);
                        break;

                    case 0:
                        FirstAnswerImage.Source = Helper.GetImageFromResource(A1_Active);
                        break;

                    default:
                        break;
                }
            }
            
        }

        /// <summary>
        /// Lights the answer under the pointer: its one-based place among the answer grids.
        /// </summary>
        private void Answer_Mouse_Enter(object sender, MouseEventArgs e)
        {
            RestoreAnswers();
            // Array.IndexOf gives -1 for a sender that is not one of the five grids, so the
            // position becomes 0 and MouseOverChange lights nothing.
            MouseOverChange(Array.IndexOf(new[] { FirstAnswerGrid, SecondAnswerGrid, ThirdAnswerGrid, FourthAnswerGrid, FifthAnswerGrid }, sender) + 1);
        }

        private void Answer_Mouse_Down(object sender, MouseButtonEventArgs e)
        {
            var answerImage = (sender as Grid).Children[0] as Image;
            // The clicked answer is taken from the image Tag set in AddAnswers, not from the
            // grid's place in the layout.
            Answer = answerImage.Tag as Answer;

            // Adding one makes Index one-based, so clicking answer[2] gives 3; an Answer not found
            // gives 0.
            Index = Question.answer.IndexOf(Answer) + 1;
        }
    }
}
