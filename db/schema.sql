-- The back office's database and its seed rows. Loading it again starts from these rows.
DROP DATABASE IF EXISTS property;
CREATE DATABASE property CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'property'@'localhost' IDENTIFIED BY 'property';
GRANT ALL ON property.* TO 'property'@'localhost';
USE property;

CREATE TABLE admin (admin_id INT AUTO_INCREMENT PRIMARY KEY, username VARCHAR(50) NOT NULL UNIQUE, password VARCHAR(50) COLLATE utf8mb4_bin NOT NULL);
CREATE TABLE users (user_id INT AUTO_INCREMENT PRIMARY KEY, firstname VARCHAR(50), lastname VARCHAR(50), email VARCHAR(100), mobile VARCHAR(20), profile_image VARCHAR(200), is_active BOOLEAN NOT NULL DEFAULT TRUE);
CREATE TABLE property_type (ptype_id INT AUTO_INCREMENT PRIMARY KEY, property_type VARCHAR(50));
CREATE TABLE property_category (pcategory_id INT AUTO_INCREMENT PRIMARY KEY, property_type VARCHAR(50), category_name VARCHAR(50));
CREATE TABLE property (property_id INT AUTO_INCREMENT PRIMARY KEY, user_id INT, title VARCHAR(100), category_name VARCHAR(50), cityname VARCHAR(50), price DOUBLE, description TEXT, is_active BOOLEAN NOT NULL DEFAULT TRUE);
CREATE TABLE ads_plan (plan_id INT AUTO_INCREMENT PRIMARY KEY, plan_name VARCHAR(50), plan_amount DOUBLE, plan_validity DOUBLE);
CREATE TABLE ads (adv_id INT AUTO_INCREMENT PRIMARY KEY, user_id INT, plan_name VARCHAR(50), title VARCHAR(100), is_active BOOLEAN NOT NULL DEFAULT TRUE);
CREATE TABLE country (country_id INT AUTO_INCREMENT PRIMARY KEY, countryname VARCHAR(50));
CREATE TABLE state (state_id INT AUTO_INCREMENT PRIMARY KEY, countryname VARCHAR(50), statename VARCHAR(50));
CREATE TABLE city (city_id INT AUTO_INCREMENT PRIMARY KEY, countryname VARCHAR(50), statename VARCHAR(50), cityname VARCHAR(50));
CREATE TABLE agents (agentid INT AUTO_INCREMENT PRIMARY KEY, a_name VARCHAR(50), a_city VARCHAR(50), a_state VARCHAR(50), a_country VARCHAR(50), a_mobile VARCHAR(20), a_email VARCHAR(100), a_image VARCHAR(200));
-- user_id is NULL for a guest's feedback
CREATE TABLE feedback (fbid INT AUTO_INCREMENT PRIMARY KEY, user_id INT NULL, name VARCHAR(100), email VARCHAR(100), fmsg TEXT);

INSERT INTO admin (username, password) VALUES ('admin', 'admin123');
INSERT INTO users (firstname, lastname, email, mobile, profile_image, is_active) VALUES
 ('Asha', 'Rao', 'asha@mail.example', '5550101', '../images/user/user1.png', TRUE),
 ('Ben', 'Cole', 'ben@mail.example', '5550102', NULL, FALSE),
 ('Cara', 'Diaz', 'cara@mail.example', '5550103', NULL, TRUE),
 ('Dev', 'Shah', 'dev@mail.example', '5550104', NULL, TRUE),
 ('Eli', 'Ford', 'eli@mail.example', '5550105', NULL, TRUE),
 ('Fay', 'Gray', 'fay@mail.example', '5550106', NULL, TRUE);
INSERT INTO property_type (property_type) VALUES ('Residential'), ('Commercial');
INSERT INTO property_category (property_type, category_name) VALUES ('Residential', 'Apartment'), ('Commercial', 'Office');
INSERT INTO property (user_id, title, category_name, cityname, price, description, is_active) VALUES
 (1, 'Two-room flat near the park', 'Apartment', 'Springfield', 120000, 'Second floor, balcony.', TRUE),
 (3, 'Corner office', 'Office', 'Riverton', 250000, 'Open plan, parking.', FALSE);
INSERT INTO ads_plan (plan_name, plan_amount, plan_validity) VALUES ('Basic', 10, 30), ('Premium', 25, 90);
INSERT INTO ads (user_id, plan_name, title, is_active) VALUES (1, 'Basic', 'Flat for rent', TRUE), (3, 'Premium', 'Office to let', FALSE), (4, 'Basic', 'Garage for sale', TRUE);
INSERT INTO country (countryname) VALUES ('Atlantis'), ('Borduria');
INSERT INTO state (countryname, statename) VALUES ('Atlantis', 'North Shore'), ('Atlantis', 'South Bay'), ('Borduria', 'Highlands');
INSERT INTO city (countryname, statename, cityname) VALUES ('Atlantis', 'North Shore', 'Springfield'), ('Atlantis', 'South Bay', 'Riverton'), ('Borduria', 'Highlands', 'Szohod');
INSERT INTO agents (a_name, a_city, a_state, a_country, a_mobile, a_email, a_image) VALUES ('Gil Hart', 'Springfield', 'North Shore', 'Atlantis', '5550201', 'gil@mail.example', '../images/user/user1.png');
INSERT INTO feedback (user_id, name, email, fmsg) VALUES
 (1, 'Asha Rao', 'asha@mail.example', 'The search is slow.'),
 (NULL, 'Guest Visitor', 'guest@mail.example', 'How do I list a house?'),
 (NULL, 'Old Note', 'old@mail.example', 'Please remove my note.');
