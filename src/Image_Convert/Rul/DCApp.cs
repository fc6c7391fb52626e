namespace Image_Convert.Rul {
}
