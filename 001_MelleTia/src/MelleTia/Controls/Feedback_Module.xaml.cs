/*
 * Shows a feedback form with a row of five rating icons, a list of Feedback_Question controls
 * built from a Feedback_Data, a free-text box, and Skip and Submit actions. The data passed to the
 * constructor is read on Loaded, where Get_Question fills the question panel and the data's string
 * flags decide which sections are visible. Hovering an icon previews that rating, leaving restores
 * the chosen one, and clicking stores it in Rating and switches the form to its result state
 * through Display_Rating. Submit and Skip set the public Submitted, Skipped and Feedback fields
 * before raising SubmitFeedback or SkipFeedback, so listeners read the results from this control
 * and from GetAnswers.
 */
using MelleTia.Modals;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;


namespace MelleTia.Controls
{
    public partial class Feedback_Module : UserControl
    {
        /// <summary>
        /// Holds the question list and the string flags (is_mandatory, verbose_feedback,
        /// overall_rating, feedback_character). Get_Question and UserControl_Loaded read them, and
        /// each flag counts as on only when it equals "1".
        /// </summary>
        Modals.Feedback_Data Local_Feedback_Data;
        int Max_Feedback_chars = 200;

        /// <summary>
        /// Submitted and Skipped are set to true just before the matching event is raised. Nothing
        /// in this class sets them back to false.
        /// </summary>
        public bool Submitted = false;
        public bool Skipped = false;

        /// <summary>
        /// Copied from FeedbackTextBox only when Submit is clicked, so it stays "" until then.
        /// </summary>
        public string Feedback = "";
        /// <summary>
        /// Stays 0 until a rating icon is clicked, then holds 1 to 5 from Rating_Of.
        /// Answer_Mouse_Leave and Display_Rating both branch on this value.
        /// </summary>
        public int Rating = 0;

        private int top = 0;


        // Declare an event delegate
        public event EventHandler SkipFeedback;

        /// <summary>
        /// Raised by Next_Button_Click after Feedback and Submitted have been set, so handlers can
        /// read them from the sender.
        /// </summary>
        public event EventHandler SubmitFeedback;

        public event EventHandler Popup_Shown;

        public event EventHandler Popup_Hidden;

        /// <summary>
        /// Only stores the data. Nothing is read from it until the Loaded event, so a Feedback_Data
        /// passed in here governs the whole form.
        /// </summary>
        public Feedback_Module(Modals.Feedback_Data Feedback_Data)
        {
            InitializeComponent();
            Local_Feedback_Data = Feedback_Data;

        }

        private void Default_Data()
        {
            string emoji = " ";

            Modals.Question_list q1 = new Modals.Question_list()
            {
                question = "The session was engaging and perfectly aligned with it\u0027s learning objectives.$" + emoji,
                answer = new List<Answer>() { new Answer() { option = "YES", weight = "1" }, new Answer() { option = "NO", weight = "0" } }
            };

            Modals.Question_list q2 = new Modals.Question_list()
            {
                question = "The time allocated for skilling me was enough and helped me understand the nuances effectively.$" + emoji,
                answer = new List<Answer>() { new Answer() { option = "YES", weight = "1" }, new Answer() { option = "NO", weight = "0" }, new Answer() { option = "Can\u0027t say", weight = "0" } }
            };

            Modals.Question_list q3 = new Modals.Question_list()
            {
                question = "I am confident of handling this operation with my current skill and knowledge.$" + emoji,
                answer = new List<Answer>() { new Answer() { option = "YES", weight = "1" }, new Answer() { option = "NO", weight = "0" }, new Answer() { option = "Can\u0027t say", weight = "0" }, new Answer() { option = "Partially", weight = "0.5" } }
            };

            Modals.Question_list q4 = new Modals.Question_list()
            {
                question = "How satisfied are you with how the skilling session was delivered?$" + emoji,
                answer = new List<Answer>() { new Answer() { option = "YES", weight = "1" }, new Answer() { option = "NO", weight = "0" }, new Answer() { option = "Can\u0027t say", weight = "0" }, new Answer() { option = "Partially", weight = "0.5" }, new Answer() { option = "User_Input", weight = "0" } }
            };

            Modals.Question_list q5 = new Modals.Question_list()
            {
                question = "How easy was it to use the learning platform throughout the session?$" + emoji,
                answer = new List<Answer>() { new Answer() { option = "YES", weight = "1" }, new Answer() { option = "NO", weight = "0" }, new Answer() { option = "Can\u0027t say", weight = "0" }, new Answer() { option = "Partially", weight = "0.5" }, new Answer() { option = "User_Input", weight = "0" } }
            };

            Modals.Question_list q6 = new Modals.Question_list()
            {
                question = "I had a great skilling experience thanks to the tech platform and not to forget the skilling notes !$" + emoji + emoji + emoji,
                answer = new List<Answer>() { new Answer() { option = "YES", weight = "1" }, new Answer() { option = "NO", weight = "0" }, new Answer() { option = "Can\u0027t say", weight = "0" }, new Answer() { option = "Partially", weight = "0.5" }, new Answer() { option = "User_Input", weight = "0" } }
            };

            Local_Feedback_Data = new Modals.Feedback_Data();
            Local_Feedback_Data.question_list = new List<Modals.Question_list>() { q1, q2, q3, q4, q5, q6 };
            Local_Feedback_Data.is_mandatory = "1";
            Local_Feedback_Data.verbose_feedback = "YES";
            Local_Feedback_Data.overall_rating = "1";
            Local_Feedback_Data.feedback_character = "200";

        }

        /// <summary>
        /// Lights icons 1 to Value in the style of that rating tier. The middle icon uses its own
        /// image (10, 9 or 8), and icons above Value keep whatever was set before. For example,
        /// Value 3 changes icons 1 to 3, and icons 4 and 5 stay small only because callers run
        /// show_normal first. A Value of 0 or less changes nothing.
        /// </summary>
        private void Display_Rating_Icon(int Value)
        {
            if (Value > 4)
            {
                AnswerImage1.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/5_Star.png");
                AnswerImage2.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/5_Star.png");
                AnswerImage3.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/10.png");
                AnswerImage4.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/5_Star.png");
                AnswerImage5.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/5_Star.png");

            }
            else if (Value > 3)
            {
                AnswerImage1.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/4_Emoji.png");
                AnswerImage2.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/4_Emoji.png");
                AnswerImage3.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/9.png");
                AnswerImage4.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/4_Emoji.png");
            }
            else if (Value > 2)
            {
                AnswerImage1.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/3_Emoji.png");
                AnswerImage2.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/3_Emoji.png");
                AnswerImage3.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/8.png");
            }
            else if (Value > 1)
            {
                AnswerImage1.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/2_Emoji.png");
                AnswerImage2.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/2_Emoji.png");
            }
            else if (Value > 0)
            {
                AnswerImage1.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/1_Emoji.png");
            }


        }

        /// <summary>
        /// Drops the hover preview, then redraws the committed Rating with the same tier images as
        /// Display_Rating_Icon. With Rating 0, all five icons are left at the small image.
        /// </summary>
        private void Answer_Mouse_Leave(object sender, MouseEventArgs e)
        {
            show_normal();

            if (Rating > 0)
            {
                switch (Rating)
                {
                    case 5:
                        AnswerImage1.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/5_Star.png");
                        AnswerImage2.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/5_Star.png");
                        AnswerImage3.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/10.png");
                        AnswerImage4.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/5_Star.png");
                        AnswerImage5.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/5_Star.png");
                        break;

                    case 4:
                        AnswerImage1.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/4_Emoji.png");
                        AnswerImage2.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/4_Emoji.png");
                        AnswerImage3.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/9.png");
                        AnswerImage4.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/4_Emoji.png");

                        break;

                    case 3:
                        AnswerImage1.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/3_Emoji.png");
                        AnswerImage2.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/3_Emoji.png");
                        AnswerImage3.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/8.png");
                        break;

                    case 2:
                        AnswerImage1.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/2_Emoji.png");
                        AnswerImage2.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/2_Emoji.png");
                        break;

                    case 1:
                        AnswerImage1.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/1_Emoji.png");

                        break;

                }
            }

        }

        /// <summary>
        /// Resets all five icons to the small image. This is the base state that the hover and
        /// leave handlers draw on.
        /// </summary>
        private void show_normal()
        {
            AnswerImage5.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/10-small.png");

            AnswerImage3.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/10-small.png");

            AnswerImage4.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/10-small.png");
            AnswerImage2.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/10-small.png");

            AnswerImage1.Source = (ImageSource)Helper.GetImageFromResource("MelleTia;component/Resource/Images/Emoji/10-small.png");

        }

        /// <summary>
        /// Switches the form to its result state for the committed Rating by setting the hint
        /// texts, the result image and the Submit label. It also chooses between the questions and
        /// the verbose box.
        /// </summary>
        private void Display_Rating()
        {
            if (Rating == 5)
            {
                FirstHintRun.Text = "Absolutely amazing!";
                SecondHintRun.Text = " The revamped session structure worked wonders for my confidence in this operation.";
                ThirdHintRun.Text = "♥ THANKS A BUNCH ♥";
            }

            // Ratings 3 and 4 share one text, and so do 1 and 2. No branch matches 0, so the
            // earlier texts would stay.
            if (Rating == 4 || Rating == 3)
            {
                FirstHintRun.Text = "Pretty Good!";
                SecondHintRun.Text = " The session structure was really impactful, thank you for the efforts.";
                ThirdHintRun.Text = "♥ THANKS ♥";
            }

            if (Rating == 2 || Rating == 1)
            {
                FirstHintRun.Text = "Pretty decent!";
                SecondHintRun.Text = " The session structure was decently impactful and has helped me around this operation.";
                ThirdHintRun.Text = "♥ THANKS ♥";
            }

            // Picks the result image by resource key, one per rating. A Rating outside 1 to 5
            // leaves the current image in place.
            switch (Rating)
            {
                case 1:
                    ResultImage.Source = (ImageSource)Helper.GetImageFromResource("RESULT_IMAGE_RATING_1");
                    break;

                case 2:
                    ResultImage.Source = (ImageSource)Helper.GetImageFromResource("RESULT_IMAGE_RATING_2");
                    break;

                case 3:
                    ResultImage.Source = (ImageSource)Helper.GetImageFromResource("RESULT_IMAGE_RATING_3");
                    break;

                case 4:
                    ResultImage.Source = (ImageSource)Helper.GetImageFromResource("RESULT_IMAGE_RATING_4");
                    break;

                case 5:
                    ResultImage.Source = (ImageSource)Helper.GetImageFromResource("RESULT_IMAGE_RATING_5");
                    break;
            }

            ResultText.Visibility = Visibility.Visible;
            ResultImage.Visibility = Visibility.Visible;

            // The same button acts as Next until a rating is chosen, and is labelled Submit from
            // then on.
            NextButton.Content = "Submit";

            // A top rating hides the questions. The verbose box is still shown if verbose_feedback
            // is "1" or any question was built, because Children.Count counts the questions even
            // while the panel is collapsed. Any lower rating shows the questions and hides the
            // verbose box.
            if (Rating == 5)
            {
                QuestionsPanel.Visibility = Visibility.Collapsed;
                VerboseFeedbackGrid.Visibility = Local_Feedback_Data.verbose_feedback == "1" ? Visibility.Visible : QuestionsPanel.Children.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            }
            else
            {
                QuestionsPanel.Visibility = Visibility.Visible;
                VerboseFeedbackGrid.Visibility = Visibility.Collapsed;

            }

        }

        /// <summary>
        /// Builds the form once the control is in the visual tree. Get_Question must run before the
        /// visibility choice, because the else branch tests QuestionsPanel.Children.Count.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The five rating icons start at the small default image.
            show_normal();

            Get_Question();

            // When overall_rating is "1", the rating section, the verbose box and the questions
            // are all shown. Otherwise the rating section is collapsed, and the verbose box
            // appears only if verbose_feedback is "1" or at least one question exists.
            if (Local_Feedback_Data.overall_rating == "1")
            {
                MainGrid.Visibility = Visibility.Visible;
                VerboseFeedbackGrid.Visibility = Visibility.Visible;
                QuestionsPanel.Visibility = Visibility.Visible;
            }
            else
            {

                MainGrid.Visibility = Visibility.Collapsed;
                VerboseFeedbackGrid.Visibility = Local_Feedback_Data.verbose_feedback == "1" ? Visibility.Visible : QuestionsPanel.Children.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
                QuestionsPanel.Visibility = Visibility.Visible;
            }

            // The row is 690 tall when the verbose box is shown and 600 when it is not.
            // pn_Verbose_Feedback_IsVisibleChanged applies the same rule later.
            if (VerboseFeedbackGrid.Visibility == Visibility.Visible)
            {
                VerboseRow.Height = new GridLength(690);

            }
            else
            {
                VerboseRow.Height = new GridLength(600);
            }
        }


        /// <summary>
        /// Rebuilds the question panel from Local_Feedback_Data and applies the text limit and the
        /// skip rule. Clearing the panel first means a second call does not add duplicate
        /// questions.
        /// </summary>
        private void Get_Question()
        {
            // Each question gets its number, 1 to n. A reload builds the questions afresh.
            int questionNumber = 1;
            QuestionsPanel.Children.Clear();

            // If feedback_character is not a valid integer, the exception is swallowed and
            // FeedbackTextBox keeps its existing MaxLength.
            try
            {
                int Character = int.Parse(Local_Feedback_Data.feedback_character);
                FeedbackTextBox.MaxLength = Character;
            }
            catch
            {

            }


            // When the feedback is mandatory ("1"), the Skip text is hidden. Any other value shows
            // it.
            SkipText.Visibility = Local_Feedback_Data.is_mandatory == "1" ? Visibility.Collapsed : Visibility.Visible;

            // Each question receives its 1-based position. For a list of six entries, the controls
            // are numbered 1 to 6 in list order, and GetAnswers later returns them in that same
            // order.
            foreach (Modals.Question_list Question_Data in Local_Feedback_Data.question_list)
            {
                Feedback_Question Control_New_Feedback_Question = new Feedback_Question(Question_Data, questionNumber);
                // The width comes from the panel's current ActualWidth minus 50 (0 before layout);
                // UserControl_SizeChanged updates it on later resizes.
                Control_New_Feedback_Question.Width = Math.Max(0, QuestionsPanel.ActualWidth - 50);

                QuestionsPanel.Children.Add(Control_New_Feedback_Question);

                questionNumber = questionNumber + 1;
            }

        }

        /// <summary>
        /// One entry per question, in the order shown: the option chosen, or "" where none was
        /// chosen.
        /// </summary>
        public string[] GetAnswers()
        {
            return QuestionsPanel.Children.OfType<Feedback_Question>().Select(Question => Question.Answer == null ? "" : Question.Answer.option).ToArray();
        }

        /// <summary>
        /// AnswerGrid1 to AnswerGrid5 stand for the ratings 1 to 5.
        /// </summary>
        private int Rating_Of(object sender)
        {
            // IndexOf returns -1 for a sender that is none of the five grids, so the result is 0,
            // which is the "no rating" value. For example, AnswerGrid4 is at index 3 and gives
            // rating 4.
            return Array.IndexOf(new[] { AnswerGrid1, AnswerGrid2, AnswerGrid3, AnswerGrid4, AnswerGrid5 }, sender) + 1;
        }

        /// <summary>
        /// A hover only previews a rating and leaves Rating unchanged. show_normal clears the icons
        /// first, so hovering a lower grid after a higher one does not leave stale icons lit.
        /// </summary>
        private void Answer_Mouse_Enter(object sender, MouseEventArgs e)
        {
            show_normal();
            Display_Rating_Icon(Rating_Of(sender));
        }

        /// <summary>
        /// A click commits the rating and switches the form to its result state at once.
        /// Answer_Mouse_Leave then keeps this rating drawn.
        /// </summary>
        private void Answer_Mouse_Down(object sender, MouseButtonEventArgs e)
        {
            Rating = Rating_Of(sender);
            Display_Rating();
        }

        /// <summary>
        /// Skipped is set before the event is raised, so handlers can tell a skip apart from a
        /// submit.
        /// </summary>
        private void Skip_Click(object sender, MouseButtonEventArgs e)
        {
            Skipped = true;
            SkipFeedback?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reads the text box at click time, so later edits are not captured. Submit can be clicked
        /// with Rating still 0.
        /// </summary>
        private void Next_Button_Click(object sender, RoutedEventArgs e)
        {
            Feedback = FeedbackTextBox.Text;
            Submitted = true;
            SubmitFeedback?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Keeps every question 50 units narrower than the panel, never below 0. The foreach casts
        /// each child to Feedback_Question, which holds because Get_Question adds nothing else to
        /// the panel.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            foreach (Feedback_Question Question in QuestionsPanel.Children)
            {
                Question.Width = Math.Max(0, QuestionsPanel.ActualWidth - 50);
            }
        }

        public void Hide_Skip()
        {
            SkipText.Visibility = Local_Feedback_Data.is_mandatory == "1" ? Visibility.Collapsed : Visibility.Collapsed;
        }

        /// <summary>
        /// Shows the Skip text regardless of is_mandatory.
        /// </summary>
        public void Show_Skip()
        {
            SkipText.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Reapplies the row heights from UserControl_Loaded (690 with the verbose box, 600
        /// without) whenever its visibility flips after loading, for example when Display_Rating
        /// hides or shows it.
        /// </summary>
        private void pn_Verbose_Feedback_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (VerboseFeedbackGrid.Visibility == Visibility.Visible)
            {
                VerboseRow.Height = new GridLength(690);

            }
            else
            {
                VerboseRow.Height = new GridLength(600);
            }
        }

    }
}
