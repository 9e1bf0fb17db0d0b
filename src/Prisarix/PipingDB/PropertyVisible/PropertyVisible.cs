namespace Prisarix.PipingDB.PropertyVisible
{
    using Kit.Reflection;
    using PipingDB.CalcData;
    using PipingDB.Fittings.Joints;
    using Prisarix.WS.DbObjects;

    /// <summary>
    /// Класс атрибутов.
    /// </summary>
    public class PropertyVisible
    {

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов приклеиваемого соединения имеющего угол.
        /// </summary>
        public sealed class IsAutoFill : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbTubeBaseJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
			public IsAutoFill(DbTubeBaseJoint joint)
            {
                // A null joint is rejected here, so Visible never sees a null field.
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // Only the AutoFill flag decides. Joint type and join method are ignored, so
                    // this rule applies to any DbTubeBaseJoint. The null branch of the pattern
                    // cannot be reached, because the constructor rejects null.
                    return _joint is { AutoFill: true };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов ответвления приклеиваемого соединения имеющего угол.
        /// </summary>
        public sealed class IsAutoFillDbPipeBranch : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbPipeBranch _dbPipeBranch;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="dbPipeBranch">Реализуемый объект.</param>
			public IsAutoFillDbPipeBranch(DbPipeBranch dbPipeBranch)
            {
                // Only the branch must be non-null. Its parent joint may still be missing, and
                // Visible handles that case.
                Guard.ThrowIf.Argument.IsNull(dbPipeBranch, nameof(dbPipeBranch));

                _dbPipeBranch = dbPipeBranch;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // The parent joint is looked up on every read, not at construction, so the
                    // result follows the branch's current parent. A null result from GetParent
                    // makes the property pattern fail, so a branch with no DbTubeJoint parent
                    // hides these attributes instead of throwing.
                    return _dbPipeBranch.GetParent<DbTubeJoint>() is { AutoFill: true };
                }
            }

            #endregion
        }

		/// <summary>
		/// Класс для определения необходимости видимости атрибутов соединения имеющего главный угол.
		/// </summary>
		public sealed class IsJointMainAngleAndAutoFill : IFilterPropertyProvider
		{
			#region Private Field

			/// <summary>
			/// Соединения.
			/// </summary>
			private readonly DbTubeJoint _joint;

			#endregion

			#region Constructor

			/// <summary>
			/// Инициализирует новый экземпляр класса.
			/// </summary>
			/// <param name="joint">Реализуемый объект.</param>
			public IsJointMainAngleAndAutoFill(DbTubeJoint joint)
			{
				// A null joint is rejected here. Visible reads the joint's current state on each
				// call and caches nothing.
				Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

				_joint = joint;
			}

			#endregion

			#region IVisiblePropertiesSource Members

			/// <summary>
			/// Видимость атрибутов.
			/// </summary>
			public bool Visible
			{
				get
				{
					// This is the AutoFill = true half of the IsJointMainAngle rule. Example: an
					// Angle joint with JoinMethod Join and AutoFill true is visible here and
					// hidden by IsJointMainAngleAndNotAutoFill. The same joint with any other join
					// method is hidden by both.
					return _joint is { JointType: PipeJointType.Angle or PipeJointType.BranchPipe, JoinMethod: JoinMethodType.Join, AutoFill: true };
				}
			}

			#endregion
		}

		/// <summary>
		/// Класс для определения необходимости видимости атрибутов соединения имеющего дополнительные ветвления.
		/// </summary>
		public sealed class IsBiplanarJointBranchAngles : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbTubeJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
            public IsBiplanarJointBranchAngles(DbTubeJoint joint)
            {
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // Only the CrossBiplanar type combined with JoinMethod Join matches. The
                    // AutoFill flag is not checked, so this rule covers both halves of the two
                    // rules that follow.
                    return _joint is { JointType: PipeJointType.CrossBiplanar, JoinMethod: JoinMethodType.Join };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов соединения имеющего дополнительные ветвления и приклеиваемого соединения имеющего угол.
        /// </summary>
        public sealed class IsBiplanarJointBranchAnglesAndAutoFill : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbTubeJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
            public IsBiplanarJointBranchAnglesAndAutoFill(DbTubeJoint joint)
            {
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // This is the AutoFill = true subset of IsBiplanarJointBranchAngles.
                    return _joint is { JointType: PipeJointType.CrossBiplanar, JoinMethod: JoinMethodType.Join, AutoFill: true };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов соединения имеющего дополнительные ветвления и не приклеиваемого соединения.
        /// </summary>
        public sealed class IsBiplanarJointBranchAnglesAndNotAutoFill : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbTubeJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
            public IsBiplanarJointBranchAnglesAndNotAutoFill(DbTubeJoint joint)
            {
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // This is the AutoFill = false subset of IsBiplanarJointBranchAngles. Together
                    // with IsBiplanarJointBranchAnglesAndAutoFill it splits the same joints.
                    return _joint is { JointType: PipeJointType.CrossBiplanar, JoinMethod: JoinMethodType.Join, AutoFill: false };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов соединения типа анкер.
        /// </summary>
        public sealed class IsBoltType : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbFixtureJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
            public IsBoltType(DbFixtureJoint joint)
            {
                // A null joint is rejected here, so the pattern in Visible depends only on
                // JointType.
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // The fixture's JointType must be exactly Bolt. No other fixture type is
                    // accepted.
                    return _joint is { JointType: PipeFixtureType.Bolt };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов соединения типа ответвление из трубы.
        /// </summary>
        public sealed class IsJointBranchPipeType : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbTubeJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
            public IsJointBranchPipeType(DbTubeJoint joint)
            {
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // The join method is not checked here. Any BranchPipe joint shows these
                    // attributes, while the main-angle and cross rules also require JoinMethod
                    // Join.
                    return _joint is { JointType: PipeJointType.BranchPipe };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов соединения типа торцевая заглушка ревизии.
        /// </summary>
        public sealed class IsCleanoutEndType : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbFixtureJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
            public IsCleanoutEndType(DbFixtureJoint joint)
            {
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // Only CleanoutEnd matches. Cleanout is a different fixture type, handled by
                    // IsCleanoutType, and the two never match the same fixture.
                    return _joint is { JointType: PipeFixtureType.CleanoutEnd };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов соединения типа заглушка ревизионная.
        /// </summary>
        public sealed class IsCleanoutType : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbFixtureJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
            public IsCleanoutType(DbFixtureJoint joint)
            {
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // Only Cleanout matches. It does not include CleanoutEnd.
                    return _joint is { JointType: PipeFixtureType.Cleanout };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов соединения типа компенсатор вибрации.
        /// </summary>
        public sealed class IsVibrationCompensatorType : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbFixtureJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
            public IsVibrationCompensatorType(DbFixtureJoint joint)
            {
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // The fixture's JointType must be exactly VibrationCompensator.
                    return _joint is { JointType: PipeFixtureType.VibrationCompensator };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов крестового соединения и прямого соединения имеющего углы.
        /// </summary>
        public sealed class IsCrossJointBranchAngles : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbTubeJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
            public IsCrossJointBranchAngles(DbTubeJoint joint)
            {
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // Cross and BranchPipe joints qualify, but only when they use JoinMethod Join.
                    // CrossBiplanar is a separate joint type and does not match, so biplanar
                    // crosses rely on the IsBiplanar rules instead.
                    return _joint is { JointType: PipeJointType.Cross or PipeJointType.BranchPipe, JoinMethod: JoinMethodType.Join };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов крестового соединения и приклеиваемого прямого соединения имеющего углы.
        /// </summary>
        public sealed class IsCrossJointBranchAnglesAndAutoFill : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbTubeJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
            public IsCrossJointBranchAnglesAndAutoFill(DbTubeJoint joint)
            {
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // This is the AutoFill = true subset of the IsCrossJointBranchAngles rule.
                    // With IsCrossJointBranchAnglesAndNotAutoFill it splits the same joints by
                    // their AutoFill flag.
                    return _joint is { JointType: PipeJointType.Cross or PipeJointType.BranchPipe, JoinMethod: JoinMethodType.Join, AutoFill: true };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов крестового соединения и не приклеиваемого прямого соединения имеющего углы.
        /// </summary>
        public sealed class IsCrossJointBranchAnglesAndNotAutoFill : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbTubeJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
            public IsCrossJointBranchAnglesAndNotAutoFill(DbTubeJoint joint)
            {
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // This is the AutoFill = false subset of the IsCrossJointBranchAngles rule. It
                    // is the counterpart of IsCrossJointBranchAnglesAndAutoFill.
                    return _joint is { JointType: PipeJointType.Cross or PipeJointType.BranchPipe, JoinMethod: JoinMethodType.Join, AutoFill: false };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов соединения типа регулятор напора.
        /// </summary>
        public sealed class IsHeadRegulatorType : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbFixtureJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
            public IsHeadRegulatorType(DbFixtureJoint joint)
            {
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // The fixture's JointType must be exactly HeadRegulator.
                    return _joint is { JointType: PipeFixtureType.HeadRegulator };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для скрытия атрибутов.
        /// </summary>
        public sealed class IsHiddenParameter : IFilterPropertyProvider
        {
            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            public IsHiddenParameter()
            {
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // This always returns false and ignores the element being edited, so any
                    // property tied to this provider is never shown.
                    return false;
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов тепло-шумоизоляции трубы в форме цилиндра.
        /// </summary>
        public sealed class IsInsulationCylinderType : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Изоляция.
            /// </summary>
            private readonly Insulation _insulation;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="insulation">Реализуемый объект.</param>
            public IsInsulationCylinderType(Insulation insulation)
            {
                // A null insulation is rejected here. Visible dereferences the field without a
                // null check.
                Guard.ThrowIf.Argument.IsNull(insulation, nameof(insulation));

                _insulation = insulation;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // The shape is compared with Cylinder only. Any other InsulationType hides
                    // these attributes, and that includes Mat, which IsInsulationMatType handles.
                    return _insulation.InsulationStructureType == InsulationType.Cylinder;
                }
            }

            #endregion
        }

        /// <summary>
        ///  Класс для определения необходимости видимости атрибутов тепло-шумоизоляции трубы в форме мата.
        /// </summary>
        public sealed class IsInsulationMatType : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Изоляция.
            /// </summary>
            private readonly Insulation _insulation;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="insulation">Реализуемый объект.</param>
            public IsInsulationMatType(Insulation insulation)
            {
                // A null insulation is rejected here. Visible dereferences the field without a
                // null check.
                Guard.ThrowIf.Argument.IsNull(insulation, nameof(insulation));

                _insulation = insulation;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // The shape is compared with Mat only. The Cylinder and Mat rules never both
                    // return true for the same insulation.
                    return _insulation.InsulationStructureType == InsulationType.Mat;
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов тепло-шумоизоляции трубы для определения толщины.
        /// </summary>
        public sealed class IsInsulationThickness : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Изоляция.
            /// </summary>
            private readonly Insulation _insulation;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="insulation">Реализуемый объект.</param>
            public IsInsulationThickness(Insulation insulation)
            {
                // A null insulation is rejected here. Visible dereferences the field without a
                // null check.
                Guard.ThrowIf.Argument.IsNull(insulation, nameof(insulation));

                _insulation = insulation;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // This passes through the insulation's own IsInsulationThickness flag, read at
                    // the moment Visible is read. The shape type is not considered.
                    return _insulation.IsInsulationThickness;
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов соединения типа угловое соединение.
        /// </summary>
        public sealed class IsJointAngleType : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbTubeJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
            public IsJointAngleType(DbTubeJoint joint)
            {
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // Only Angle with JoinMethod Join matches. BranchPipe is not accepted here,
                    // unlike in IsJointMainAngle.
                    return _joint is { JointType: PipeJointType.Angle, JoinMethod: JoinMethodType.Join };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов соединения типа крестовое соединения дополнительные ветвления.
        /// </summary>
        public sealed class IsJointCrossBiplanarType : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbTubeJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
            public IsJointCrossBiplanarType(DbTubeJoint joint)
            {
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // This condition is the same as the one in IsBiplanarJointBranchAngles, so
                    // both rules show or hide together for any joint.
                    return _joint is { JointType: PipeJointType.CrossBiplanar, JoinMethod: JoinMethodType.Join };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов соединения типа крестовое соединение.
        /// </summary>
        public sealed class IsJointCrossType : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbTubeJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
            public IsJointCrossType(DbTubeJoint joint)
            {
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // Only the plain Cross type matches. CrossBiplanar and BranchPipe are
                    // different joint types and are not accepted here. JoinMethod must also be
                    // Join.
                    return _joint is { JointType: PipeJointType.Cross, JoinMethod: JoinMethodType.Join };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов соединения типа планка.
        /// </summary>
        public sealed class IsJointGagType : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbTubeJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
            public IsJointGagType(DbTubeJoint joint)
            {
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // The join method is not checked, so a Gag joint is visible with any
                    // JoinMethod.
                    return _joint is { JointType: PipeJointType.Gag };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов соединения имеющего главный угол.
        /// </summary>
        public sealed class IsJointMainAngle : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbTubeJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
            public IsJointMainAngle(DbTubeJoint joint)
            {
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // The joint type may be Angle or BranchPipe, but JoinMethod must be Join. A
                    // BranchPipe joint with another join method is hidden here even though
                    // IsJointBranchPipeType still shows it.
                    return _joint is { JointType: PipeJointType.Angle or PipeJointType.BranchPipe, JoinMethod: JoinMethodType.Join };
                }
            }

            #endregion
        }

		/// <summary>
		/// Класс для определения необходимости видимости атрибутов соединения имеющего главный угол.
		/// </summary>
		public sealed class IsJointMainAngleAndNotAutoFill : IFilterPropertyProvider
		{
			#region Private Field

			/// <summary>
			/// Соединения.
			/// </summary>
			private readonly DbTubeJoint _joint;

			#endregion

			#region Constructor

			/// <summary>
			/// Инициализирует новый экземпляр класса.
			/// </summary>
			/// <param name="joint">Реализуемый объект.</param>
			public IsJointMainAngleAndNotAutoFill(DbTubeJoint joint)
			{
				Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

				_joint = joint;
			}

			#endregion

			#region IVisiblePropertiesSource Members

			/// <summary>
			/// Видимость атрибутов.
			/// </summary>
			public bool Visible
			{
				get
				{
					// This is the AutoFill = false half of the IsJointMainAngle rule. Together
					// with IsJointMainAngleAndAutoFill it splits Angle and BranchPipe joints that
					// use JoinMethod Join by the AutoFill flag.
					return _joint is { JointType: PipeJointType.Angle or PipeJointType.BranchPipe, JoinMethod: JoinMethodType.Join, AutoFill: false };
				}
			}

			#endregion
		}

		/// <summary>
		/// Класс для определения необходимости видимости атрибутов соединения типа редуктор.
		/// </summary>
		public sealed class IsJointReducerType : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbTubeJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
            public IsJointReducerType(DbTubeJoint joint)
            {
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // The join method is not checked, so a Reducer joint is visible with any
                    // JoinMethod.
                    return _joint is { JointType: PipeJointType.Reducer };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов соединения типа тройник.
        /// </summary>
        public sealed class IsJointTeeType : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbTubeJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
            public IsJointTeeType(DbTubeJoint joint)
            {
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // A Tee joint is visible only when its JoinMethod is Join. A Tee with any
                    // other join method is hidden.
                    return _joint is { JointType: PipeJointType.Tee, JoinMethod: JoinMethodType.Join };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов соединения типа манометр.
        /// </summary>
        public sealed class IsManometerType : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbFixtureJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
            public IsManometerType(DbFixtureJoint joint)
            {
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // The fixture's JointType must be exactly Manometer.
                    return _joint is { JointType: PipeFixtureType.Manometer };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов соединения имеющего угол и не приклеиваемого.
        /// </summary>
        public sealed class IsNotAutoFill : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbTubeBaseJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
			public IsNotAutoFill(DbTubeBaseJoint joint)
            {
                // A null joint is rejected here, so the pattern in Visible matches only on the
                // AutoFill value.
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // This is the counterpart of IsAutoFill: it is visible exactly when the
                    // AutoFill flag is false, whatever the joint type or join method.
                    return _joint is { AutoFill: false };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов ответвления не приклеиваемого соединения имеющего угол.
        /// </summary>
        public sealed class IsNotAutoFillDbPipeBranch : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbPipeBranch _dbPipeBranch;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="dbPipeBranch">Реализуемый объект.</param>
            public IsNotAutoFillDbPipeBranch(DbPipeBranch dbPipeBranch)
            {
                // Only the branch must be non-null. A missing parent joint is handled in Visible,
                // which then returns false.
                Guard.ThrowIf.Argument.IsNull(dbPipeBranch, nameof(dbPipeBranch));

                _dbPipeBranch = dbPipeBranch;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // The parent is looked up on every read, so the result follows the branch's
                    // current parent. If the branch has no DbTubeJoint parent, the pattern fails
                    // on null and the result is false. Such a branch therefore shows neither this
                    // set nor the one from IsAutoFillDbPipeBranch.
                    return _dbPipeBranch.GetParent<DbTubeJoint>() is { AutoFill: false };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов соединения типа насос.
        /// </summary>
        public sealed class IsPumpType : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbFixtureJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
            public IsPumpType(DbFixtureJoint joint)
            {
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // The fixture's JointType must be exactly Pump.
                    return _joint is { JointType: PipeFixtureType.Pump };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов соединения типа приямок.
        /// </summary>
        public sealed class IsSumpType : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbFixtureJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
            public IsSumpType(DbFixtureJoint joint)
            {
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // The fixture's JointType must be exactly Sump.
                    return _joint is { JointType: PipeFixtureType.Sump };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов соединения типа кран.
        /// </summary>
        public sealed class IsTapType : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbFixtureJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
            public IsTapType(DbFixtureJoint joint)
            {
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // Only Tap matches. Valve is a separate fixture type, handled by IsValveType.
                    return _joint is { JointType: PipeFixtureType.Tap };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов соединения типа термометр.
        /// </summary>
        public sealed class IsThermometerType : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbFixtureJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
            public IsThermometerType(DbFixtureJoint joint)
            {
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // The fixture's JointType must be exactly Thermometer.
                    return _joint is { JointType: PipeFixtureType.Thermometer };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости использования изоляции из описания трубы.
        /// </summary>
        public sealed class IsUseManufacturePipeInsulation : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Трубы.
            /// </summary>
            private readonly IDbPipe _pipe;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
			public IsUseManufacturePipeInsulation(IDbPipe joint)
            {
                // A null pipe is rejected here. Visible reads HasInsulation without a null check.
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _pipe = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // This passes through the pipe's HasInsulation flag, read at the moment
                    // Visible is read. Pipe type and material are not considered.
                    return _pipe.HasInsulation;
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов соединения типа вентиль.
        /// </summary>
        public sealed class IsValveType : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbFixtureJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
            public IsValveType(DbFixtureJoint joint)
            {
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // Only Valve matches. Tap is not accepted here.
                    return _joint is { JointType: PipeFixtureType.Valve };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов соединения типа водомер.
        /// </summary>
        public sealed class IsWaterGaugeType : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Соединения.
            /// </summary>
            private readonly DbFixtureJoint _joint;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="joint">Реализуемый объект.</param>
            public IsWaterGaugeType(DbFixtureJoint joint)
            {
                Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));

                _joint = joint;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // The fixture's JointType must be exactly WaterGauge.
                    return _joint is { JointType: PipeFixtureType.WaterGauge };
                }
            }

            #endregion
        }

        /// <summary>
        /// Класс для определения необходимости видимости атрибутов трубы типа ВС из стали или чугуна.
        /// </summary>
        public sealed class PipeTypeIsWaterSupplyAndPipeMaterialIsSteelOrCastIron : IFilterPropertyProvider
        {

            #region Private Field

            /// <summary>
            /// Трубы.
            /// </summary>
            private readonly IDbPipe _pipe;

            #endregion

            #region Constructor

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="pipe">Реализуемый объект.</param>
            public PipeTypeIsWaterSupplyAndPipeMaterialIsSteelOrCastIron(IDbPipe pipe)
            {
                // A null pipe is rejected here. Visible reads PipeType and PipeMaterial without a
                // null check.
                Guard.ThrowIf.Argument.IsNull(pipe, nameof(pipe));

                _pipe = pipe;
            }

            #endregion

            #region IVisiblePropertiesSource Members

            /// <summary>
            /// Видимость атрибутов.
            /// </summary>
            public bool Visible
            {
                get
                {
                    // The check runs in two steps. The material is read only when the pipe type is
                    // WaterSupply. Example: WaterSupply with Steel gives true, WaterSupply with
                    // CastIron gives true, and a WaterSupply pipe of any other material gives
                    // false. A pipe of any other type gives false without its material being
                    // checked.
                    bool ret = _pipe.PipeType == WsPipeType.WaterSupply;
                    if (ret)
                    {
                        // Steel and CastIron are the only materials accepted. Adding another
                        // material to this rule means extending this pattern.
                        ret = _pipe.PipeMaterial is WsPipeMaterial.Steel or WsPipeMaterial.CastIron;
                    }
                    return ret;
                }
            }

            #endregion
        }
    }
}
